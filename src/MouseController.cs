/*
 * Moves the player toward the mouse while the left button is held during play, and stops it on
 * release. A press is picked up only while the cursor is outside the pause area. Once picked up,
 * it keeps steering even over that area.
 */
using UnityEngine;

public class MouseController : PlayerController {

    private bool pressing;

    public MouseController(Ball ball, BoxCollider2D pauseCollider) : base(ball, pauseCollider) { }

    public override void Update() {
        if (Mode == ControllerMode.Playing) {
            if (Input.GetMouseButton(0)) {
                var position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                if (!pressing && !OverlapsPause(position)) {
                    pressing = true;
                }
                if (pressing) {
                    Player.MoveTo(position);
                }
            }
            else {
                Player.Stop();
                pressing = false;
            }
        }
    }
}
