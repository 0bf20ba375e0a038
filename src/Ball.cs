/*
 * Drives the match ball's physics and goal flow. It caps speed and returns the ball to center when
 * it leaves the field. On a goal trigger it broadcasts score and animation messages, and after the
 * animation it either ends the match or restarts play from the scoring side. Messenger events both
 * drive it (reset, stop, center) and are sent by it, and FinishGame and ContinueGame reach Stop
 * and Reset through its own listeners. Update tracks which half the ball is in and raises
 * OnAreaEnter on each change.
 */
using System;
using UnityEngine;

public class Ball : MonoBehaviour {

    public delegate void AreaHandler(FieldAreas newArea);

    public FieldAreas LastResetArea { get; private set; }
    public FieldAreas LastGoalArea { get; private set; }
    public FieldAreas CurrentArea { get; private set; }
    public bool OnCorner { get; private set; }

    public event AreaHandler OnAreaEnter;

    [SerializeField]
    private GameplaySounds sounds;
    [SerializeField]
    private GameplayData gameplayData;

    private const float MaxSpeed = 15;
    /// <summary>
    /// Limits of the allowed local area. Leaving either range while not onGoal re-centers the ball.
    /// </summary>
    private static readonly Vector2 MaxBounds = new Vector2(240, 427);
    private static readonly Vector2 MinBounds = new Vector2(-240, -427);
    /// <summary>
    /// A reset after a goal puts the ball at y = 95 on the scoring side; for example, a Bottom goal
    /// restarts it at (0, -95).
    /// </summary>
    private const float GoalResetY = 95;

    private Rigidbody2D rigidBody;
    private RandomList<AudioSource> randomKickSounds;
    private Timer wallSoundDelay;
    /// <summary>
    /// Set from goal entry until the next Reset. It blocks repeated goal triggers and the
    /// out-of-bounds re-center during the goal sequence.
    /// </summary>
    private bool onGoal;

    private void Awake()
    {
        rigidBody = GetComponent<Rigidbody2D>();
        OnCorner = false;

        wallSoundDelay = new Timer(0.15f);
        AddMessengerListeners();
        InitializeKickSounds();
    }

    private void AddMessengerListeners()
    {
        // The countdown's callback and delay are ignored; only the ball is centered.
        Messenger.AddListener<Action, float>("start countdown", (onStart, delay) => PlaceOnCenter());

        // Restarts from the side of the last goal, so after a goal whose collider sits above y = 0
        // the ball goes to (0, 95).
        Messenger.AddListener("reset ball", () => Reset(LastGoalArea));
        Messenger.AddListener("stop ball", Stop);
        Messenger.AddListener("ball center", PlaceOnCenter);
    }

    private void InitializeKickSounds()
    {
        randomKickSounds = new RandomList<AudioSource>();
        randomKickSounds.Add(sounds.ballKick1);
        randomKickSounds.Add(sounds.ballKick2);
        randomKickSounds.Add(sounds.ballKick3);
        randomKickSounds.Add(sounds.ballKick4);
    }

    private void FixedUpdate()
    {
        // Limit ball velocity
        rigidBody.velocity = Vector2.ClampMagnitude(rigidBody.velocity, MaxSpeed);

        // Ball bounds
        if (IsOutsideBounds() && !onGoal)
        {
            // Skipped while onGoal, so the ball isn't moved during the goal sequence.
            Reset(FieldAreas.Center);
        }
    }

    private bool IsOutsideBounds()
    {
        // Checks local x against ±240 and local y against ±427 with MathUtilities.Outside.
        return MathUtilities.Outside(transform.localPosition.x, MinBounds.x, MaxBounds.x) 
            || MathUtilities.Outside(transform.localPosition.y, MinBounds.y, MaxBounds.y);
    }

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.CompareTag("Goal") && !onGoal)
        {
            // Set first so that a second goal collider touched before Reset can't score again.
            onGoal = true;
            LastGoalArea = GetGoalArea(collider);

            Messenger.Broadcast<FieldAreas>("update score", LastGoalArea);
            // Passes ExecuteAfterGoalAnimationAction to the listener as the Action argument.
            Messenger.Broadcast<FieldAreas, Action>("show goal animation", LastGoalArea, ExecuteAfterGoalAnimationAction);
            
            Messenger.Broadcast("rest cpu controller");
            Messenger.Broadcast("cancel penz");

            sounds.goal.Play();
        }
    }

    private void ExecuteAfterGoalAnimationAction()
    {
        // Ends the match on golden goal or when the gameplay data reports the goal total reached;
        // otherwise play resumes.
        if (gameplayData.OnGoldenGoal || gameplayData.ScoredTotalGoals)
        {
            FinishGame();
        }
        else
        {
            ContinueGame();
        }
    }

    private void FinishGame()
    {
        sounds.whistleFinish.Play();

        // Reaches this Ball's own Stop listener, which freezes it as kinematic.
        Messenger.Broadcast("stop ball");
        Messenger.Broadcast("disbl play");
        Messenger.Broadcast("overlay fade in", 1.0f);

        // Waits 0.3 seconds after the fade-in starts before the next broadcast.
        TimeUtilities.RunAfter(0.3f, () => Messenger.Broadcast("show gover"));
    }

    private void ContinueGame()
    {
        // Reaches this Ball's Reset(LastGoalArea) listener, which also clears onGoal.
        Messenger.Broadcast("reset ball");
        Messenger.Broadcast("play cpu controller");
        Messenger.Broadcast("unlock time events");
        Messenger.Broadcast("reset penz");
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Corner"))
        {
            OnCorner = true;
        }
        else if(collision.gameObject.CompareTag("Player") || collision.gameObject.CompareTag("Wall"))
        {
            // Kick sounds for Player or Wall hits are skipped while wallSoundDelay (built with
            // 0.15) is Active, and during half time or after the match. Each sound played restarts
            // the delay.
            if(!wallSoundDelay.Active && gameplayData.MatchState != MatchState.HalfTime && gameplayData.MatchState != MatchState.Finished)
            {
                randomKickSounds.GetRandom().Play();
                wallSoundDelay.Start();
            }
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // Re-sets OnCorner while contact lasts, even if leaving another corner cleared it.
        if (collision.gameObject.CompareTag("Corner"))
        {
            OnCorner = true;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Corner"))
        {
            OnCorner = false;
        }
    }

    private void Update()
    {
        // Advances the sound delay with frame time before the area check.
        wallSoundDelay.Update(Time.deltaTime);
        CheckForAreaEnter();
    }

    private void CheckForAreaEnter()
    {
        FieldAreas area = GetArea();
        // CurrentArea is updated even with no subscribers, so a later subscriber only hears
        // changes from then on.
        if(area != CurrentArea && OnAreaEnter != null)
        {
            OnAreaEnter(area);
        }

        CurrentArea = area;
    }

    private void Stop()
    {
        rigidBody.velocity = Vector2.zero;
        // Kinematic keeps physics from moving the ball until Reset makes it dynamic again.
        rigidBody.isKinematic = true;
    }

    private void PlaceOnCenter()
    {
        Reset(FieldAreas.Center);
    }

    private void Reset(FieldAreas area)
    {
        rigidBody.velocity = Vector2.zero;
        rigidBody.isKinematic = false;
        // Clearing onGoal re-arms goal detection and the bounds check.
        onGoal = false;

        switch (area)
        {
            case FieldAreas.Top:
                transform.localPosition = new Vector3(0, GoalResetY, 0);
                LastResetArea = FieldAreas.Top;
                break;
            case FieldAreas.Bottom:
                transform.localPosition = new Vector3(0, -GoalResetY, 0);
                LastResetArea = FieldAreas.Bottom;
                break;
            case FieldAreas.Center:
                transform.localPosition = Vector3.zero;
                LastResetArea = FieldAreas.Center;
                break;
            // Other area values leave the position and LastResetArea as they were, but CurrentArea
            // still takes the value below.
            default:
                break;
        }

        // Storing the reset area makes CheckForAreaEnter compare the next frame's area against it,
        // not against the half the ball was in before the reset.
        CurrentArea = area;
    }

    public FieldAreas GetArea()
    {
        // Uses world y, unlike the local bounds check. A y of exactly 0 counts as Center.
        if (transform.position.y > 0)
        {
            return FieldAreas.Top;
        }

        if (transform.position.y < 0)
        {
            return FieldAreas.Bottom;
        }

        return FieldAreas.Center;
    }

    private FieldAreas GetGoalArea(Collider2D collider)
    {
        // The goal's side comes from its collider's world y: above 0 is Top, anything else is
        // Bottom.
        if (collider.gameObject.transform.position.y > 0)
        {
            return FieldAreas.Top;
        }

        return FieldAreas.Bottom;
    }

}
