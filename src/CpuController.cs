/*
 * Drives a computer-controlled Player each frame by choosing a target point near the ball and a
 * speed, then passing both to Player.MoveTo. Update dispatches on Mode: playing runs MovePlay,
 * resting heads back toward the rest point, and disabled stops the player. MovePlay checks whether
 * the ball is in this player's half and whether it is in front or behind, then picks a thrust,
 * follow, corner or backward target. A random sideways kick offset is drawn again each time the
 * ball enters this half and on Reset. collidedBall records whether the opening thrust has been
 * spent. The sealed subclasses only retune the speeds, thrust distance and rest height.
 */
using UnityEngine;
using System;

public abstract class CpuController : PlayerController {

    /// <summary>
    /// Corner offsets from the ball: 0.5 in x toward the player's side of the ball and 0.7 in y,
    /// the same for both halves.
    /// </summary>
    protected const float CornerHitOffsetX = 0.5f;
    protected const float CornerHitOffsetY = 0.7f;
    /// <summary>
    /// Bound of the random x offset drawn by ComputeKickOffset, giving a value in [-0.2, 0.2].
    /// </summary>
    protected const float MaxHitOffsetX = 0.2f;

    /// <summary>
    /// Target offset of one unit up in y, used when the ball is behind the player and not on a
    /// corner.
    /// </summary>
    protected static readonly Vector3 BackwardHitOffset = new Vector3(0, 1, 0);
        
    /// <summary>
    /// MovePlay compares BallDistance with this to choose between ThrustSpeed and
    /// FrontalFollowSpeed on a frontal approach.
    /// </summary>
    protected virtual float MinThrustDistance { get { return 100f; } }

    protected virtual float ThrustSpeed { get { return 5f; } }

    protected virtual float InitialThrustSpeed { get { return 5f; } }

    protected virtual float FrontalFollowSpeed { get { return 2f; } }

    protected virtual float BackwardFollowSpeed { get { return 5f; } }

    protected virtual float CornerFollowSpeed { get { return 7f; } }

    /// <summary>
    /// Used both when the ball is in the other half and while resting.
    /// </summary>
    protected virtual float RestFollowSpeed { get { return 3f; } }

    protected bool BallIsOnSameArea {
        get {
            // The ball's y is compared with the centre line y = 0; a ball exactly at 0 counts as
            // being in either half.
            return (Player.ControlledArea == FieldAreas.Top && Ball.transform.position.y >= 0)
                || (Player.ControlledArea == FieldAreas.Bottom && Ball.transform.position.y <= 0);
        }
    }

    protected bool BallIsBehind {
        get {
            // Behind means above the player for Top and below it for Bottom; equal y, or any other
            // area value, gives false and so counts as in front.
            return (Player.ControlledArea == FieldAreas.Top && Ball.transform.position.y > Player.transform.position.y)
                || (Player.ControlledArea == FieldAreas.Bottom && Ball.transform.position.y < Player.transform.position.y);
        }
    }

    protected bool BallIsOnFront {
        get {
            return !BallIsBehind;
        }
    }

    protected bool BallIsOnLeft {
        // A ball at exactly the player's x counts as on the right.
        get { return Ball.transform.position.x < Player.transform.position.x; }
    }

    protected bool BallIsOnRight {
        get { return !BallIsOnLeft; }
    }

    protected float BallDistance {
        get {
            // Vector2 conversion drops z, so this is the x-y distance between the two local
            // positions.
            return Vector2.Distance(
                Ball.transform.localPosition,
                Player.transform.localPosition
                );
        }
    }

    protected bool CanPerformInitialThrust {
        get {
            // The fast opening run is allowed only before this controller registers a ball
            // collision, and only when the ball was last reset into this player's area or the
            // centre. Rest and Reset clear collidedBall.
            return !collidedBall && (Player.ControlledArea == Ball.LastResetArea || Ball.LastResetArea == FieldAreas.Center);
        }
    }

    protected Activator areaEnteredActivator;
    protected Vector3 kickOffsetX = Vector3.zero;
    protected bool collidedBall = false;

    public CpuController(Ball ball) : base(ball) {
        // The first test (ball in this half) triggers activation and the second (ball out of it)
        // is passed as the opposite condition; OnActivation draws a new kick offset.
        areaEnteredActivator = new Activator(() => {
            return BallIsOnSameArea;
        }, () => {
            return !BallIsOnSameArea;
        });
        areaEnteredActivator.OnActivation += ComputeKickOffset;
        // Each constructed instance subscribes, so these broadcasts switch every live
        // CpuController at once.
        Messenger.AddListener("rest cpu controller", Rest);
        Messenger.AddListener("play cpu controller", Play);
    }

    public override void Rest() {
        base.Rest();
        // Clearing the flag lets the next play use the initial thrust again.
        collidedBall = false;
    }

    public override void Update() {
        // The base constructor starts Mode as Disabled, so the player stays still until Play is
        // called.
        if (Mode == ControllerMode.Playing) {
            MovePlay();
        }
        else if (Mode == ControllerMode.Resting) {
            MoveRest();
        }
        else if (Mode == ControllerMode.Disabled) {
            Player.Stop();
        }
    }

    public override void OnBallCollision() {
        collidedBall = true;
    }

    private void MovePlay() {
        // Checked before the branches so a newly drawn kick offset is used on the same frame the
        // ball enters this half.
        areaEnteredActivator.Check();
        if (BallIsOnSameArea) {
            if (BallIsOnFront) {
                // Example for FiveStarController: before any hit the player runs at 15. After a
                // hit, a ball in front at distance 120 is under 140, so the thrust speed is 8; at
                // 150 the player follows at 3.
                if (CanPerformInitialThrust) {
                    Player.MoveTo(Ball.transform.position + kickOffsetX, InitialThrustSpeed);
                }
                else {
                    if (BallDistance < MinThrustDistance) Player.MoveTo(Ball.transform.position + kickOffsetX, ThrustSpeed);
                    else Player.MoveTo(Ball.transform.position + kickOffsetX, FrontalFollowSpeed);
                }
            }
            else {
                // Behind the player: on a corner it aims beside and above the ball, otherwise one
                // unit above it.
                if (Ball.OnCorner) Player.MoveTo(Ball.transform.position + GetCornerHitOffset(), CornerFollowSpeed);
                else Player.MoveTo(Ball.transform.position + BackwardHitOffset, BackwardFollowSpeed);
            }
        }
        else {
            // The ball is in the other half, so the player tracks its x while holding height
            // RestY.
            Player.MoveTo(new Vector2(Ball.transform.position.x, RestY), RestFollowSpeed);
            
        }
    }

    private void MoveRest() {
        // The target is centred at x = 0 and still passes through Player's area and field clamp.
        Player.MoveTo(new Vector2(0, RestY), RestFollowSpeed);
    }

    private void ComputeKickOffset() {
        // Unity's float Random.Range can return either bound, so the offset lies anywhere in
        // [-0.2, 0.2].
        kickOffsetX = new Vector3(UnityEngine.Random.Range(-MaxHitOffsetX, MaxHitOffsetX), 0, 0);
    }

    /// <summary>
    /// Returns the offset from the ball to aim at in a corner; the caller adds the ball position.
    /// </summary>
    private Vector3 GetCornerHitOffset() {
        // A ball left of the player gives (0.5, 0.7), which puts the target right of the ball
        // toward the player. A ball on the right gives (-0.5, 0.7).
        return BallIsOnLeft ?
            new Vector3(CornerHitOffsetX, CornerHitOffsetY, 0) :
            new Vector3(-CornerHitOffsetX, CornerHitOffsetY, 0);
    }

    public override void Reset() {
        // Does nothing until a Player is attached. Otherwise the base moves it to its rest point,
        // the thrust flag is cleared and a new kick offset is drawn.
        if (Player != null) {
            base.Reset();
            collidedBall = false;
            ComputeKickOffset();
        }
    }

}

/// <summary>
/// Lowest tuning shown: thrust range 90, frontal follow 1.25 and rest height 2.25.
/// </summary>
public sealed class TwoStarController : CpuController {
    public TwoStarController(Ball ball) : base(ball) {}
    protected override float MinThrustDistance { get { return 90f; } }

    protected override float ThrustSpeed { get { return 7f; } }

    protected override float InitialThrustSpeed { get { return 8f; } }

    protected override float FrontalFollowSpeed { get { return 1.25f; } }

    protected override float BackwardFollowSpeed { get { return 4f; } }

    protected override float CornerFollowSpeed { get { return 4f; } }

    protected override float RestY { get { return 2.25f; } }

    protected override float RestFollowSpeed { get { return 2f; } }
}

/// <summary>
/// Same thrust range as the base, with slower follow speeds and rest height 2.5.
/// </summary>
public sealed class ThreeStarController : CpuController {
    public ThreeStarController(Ball ball) : base(ball) { }
    protected override float MinThrustDistance { get { return 100f; } }

    protected override float ThrustSpeed { get { return 7f; } }

    protected override float InitialThrustSpeed { get { return 8f; } }

    protected override float FrontalFollowSpeed { get { return 1.5f; } }

    protected override float BackwardFollowSpeed { get { return 4f; } }

    protected override float CornerFollowSpeed { get { return 5f; } }

    protected override float RestY { get { return 2.5f; } }

    protected override float RestFollowSpeed { get { return 2f; } }
}

/// <summary>
/// Matches the base follow speeds, with stronger thrusts of 8 and 10.
/// </summary>
public sealed class FourStarController : CpuController {
    public FourStarController(Ball ball) : base(ball) { }
    protected override float MinThrustDistance { get { return 100f; } }

    protected override float ThrustSpeed { get { return 8f; } }

    protected override float InitialThrustSpeed { get { return 10f; } }

    protected override float FrontalFollowSpeed { get { return 2f; } }

    protected override float BackwardFollowSpeed { get { return 5f; } }

    protected override float CornerFollowSpeed { get { return 7f; } }

    protected override float RestY { get { return 2.75f; } }

    protected override float RestFollowSpeed { get { return 2.5f; } }
}

/// <summary>
/// Strongest tuning: opening thrust 15 and thrust range 140. All speeds stay under Player's cap of
/// 50.
/// </summary>
public sealed class FiveStarController : CpuController {
    public FiveStarController(Ball ball) : base(ball) { }
    protected override float MinThrustDistance { get { return 140f; } }

    protected override float ThrustSpeed { get { return 8f; } }

    protected override float InitialThrustSpeed { get { return 15f; } }

    protected override float FrontalFollowSpeed { get { return 3f; } }

    protected override float BackwardFollowSpeed { get { return 5f; } }

    protected override float CornerFollowSpeed { get { return 6f; } }

    protected override float RestY { get { return 3f; } }

    protected override float RestFollowSpeed { get { return 3f; } }
}
