/*
 * Base for strategies that steer a Player. It holds the mode and reacts to broadcasts: a countdown
 * start triggers both Reset and Disable, and the enable and disable messages switch mode. It also
 * offers helpers for the pause-area test and for finding which half a point is in. Mode changes
 * and Reset do nothing until a Player is attached.
 */
using UnityEngine;
using System;

public abstract class PlayerController {

    private BoxCollider2D pauseCollider;

    public Ball Ball { get; private set; }

    protected virtual float RestY { get { return 2.75f; } }

    protected ControllerMode Mode { get; set; }

    public Player Player { get; set; }

    public PlayerController(Ball ball) : this(ball, null) { }

    public PlayerController(Ball ball, BoxCollider2D pauseCollider) {
        Ball = ball;
        // Starting disabled keeps the player still before an enable message.
        Mode = ControllerMode.Disabled;
        this.pauseCollider = pauseCollider;

        Messenger.AddListener<Action, float>("start countdown", (onStart, delay) => {
            Reset();
        });
        Messenger.AddListener<Action, float>("start countdown", (onStart, delay) => {
            Disable();
        });
        Messenger.AddListener("enab play", Play);
        Messenger.AddListener("disbl play", Disable);
    }

    public virtual void Play() {
        if (Player != null) Mode = ControllerMode.Playing;
    }

    public virtual void Disable() {
        if (Player != null) Mode = ControllerMode.Disabled;
    }

    public virtual void Rest() {
        if (Player != null) Mode = ControllerMode.Resting;
    }

    public abstract void Update();

    public virtual void OnBallCollision() { }

    protected bool OverlapsPause(Vector3 position) {
        if (pauseCollider == null) return false;
        // z is replaced with the collider's z so the bounds check depends on x and y only.
        position = new Vector3(position.x, position.y, pauseCollider.gameObject.transform.position.z);
        return pauseCollider.bounds.Contains(position);
    }

    public virtual void Reset() {
        if (Player != null) {
            // Bottom players rest at -RestY, mirrored across the centre line.
            if (Player.ControlledArea == FieldAreas.Top) Player.ResetPosition(new Vector2(0, RestY));
            else Player.ResetPosition(new Vector2(0, -RestY));
        }
    }

    protected FieldAreas GetArea(Vector2 position) {
        // A point exactly on y = 0 counts as Bottom.
        return position.y > 0 ? FieldAreas.Top : FieldAreas.Bottom;
    }

}
