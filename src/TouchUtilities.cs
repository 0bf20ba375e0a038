using UnityEngine;

/// <summary>
/// One view of touches and the mouse: the first touch, else mouse button 0.
/// </summary>
public static class TouchUtilities {

    /// <summary>
    /// True in the frame a touch begins or mouse button 0 goes down.
    /// </summary>
    public static bool OnTap {
        get {
            for (int i = 0; i < Input.touchCount; i++) {
                if (Input.GetTouch(i).phase == TouchPhase.Began) return true;
            }
            return Input.GetMouseButtonDown(0);
        }
    }

    public static bool Touching {
        get { return Input.touchCount > 0 || Input.GetMouseButton(0); }
    }

    /// <summary>
    /// Screen position of the first touch, else of the mouse.
    /// </summary>
    public static Vector3 TouchPosition {
        get { return Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Input.mousePosition; }
    }
}
