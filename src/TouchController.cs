/*
 * Steers the player with one finger at a time. A touch that begins in this player's half and
 * outside the pause area is adopted. While playing, its position shifted 0.4 toward the centre
 * line becomes the target. The finger is dropped when it ends or is cancelled, and the player is
 * stopped on any frame with no followed finger.
 */
using UnityEngine;

public class TouchController : PlayerController {

    /// <summary>
    /// The finger the controller is following. -1 if no finger is being followed.
    /// </summary>
    public int FingerId { get; private set; }

    public TouchController(Ball ball, BoxCollider2D pauseCollider) : base(ball, pauseCollider) {
        FingerId = -1;
    }

    public override void Update() {
        for (int i = 0; i < Input.touchCount; i++) {
            var touch = Input.GetTouch(i);
            var position = Camera.main.ScreenToWorldPoint(touch.position);
            FieldAreas player = GetArea(position);

            // A later touch beginning in the same half replaces the followed finger.
            if (player == Player.ControlledArea) {
                if (touch.phase == TouchPhase.Began && !OverlapsPause(position)) {
                    FingerId = touch.fingerId;
                }
            }

            if (FingerId == touch.fingerId) {
                if (Mode == ControllerMode.Playing) {
                    if (Player.ControlledArea == FieldAreas.Top) {
                        Player.MoveTo(position + new Vector3(0, -0.4f, 0));
                    }
                    else if (Player.ControlledArea == FieldAreas.Bottom) {
                        Player.MoveTo(position + new Vector3(0, 0.4f, 0));
                    }
                }
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
                    FingerId = -1;
                }
            }

        }
        if (FingerId == -1) {
            Player.Stop();
        }
    }

    public override void Reset() {
        if (Player != null) {
            base.Reset();
        }
    }

}
