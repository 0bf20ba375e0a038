/*
 * Moves the bun sideways along a fixed line toward a target point, using a physics velocity that
 * is proportional to the remaining distance. Awake creates a 0.3 s timer that unlocks touch input
 * only after each reset. Resets happen at Awake and on "hc new game", and each one sends the bun
 * back to the centre at full speed. Update advances the timer only while the shared game state is
 * Playing, and only then follows the touch. A ball collision switches to the non-looping hit
 * animation, and the Spine Complete callback returns it to looping idle.
 */
using UnityEngine;

namespace MiniGames.HeadControl
{
    public class HeadControlBun : MonoBehaviour
    {
        private const string AnimationIdle = "idle";
        private const string AnimationHit = "hit";
        /// <summary>
        /// Bounds applied to every speed passed to MoveTo, so callers can't exceed 50 or go
        /// negative.
        /// </summary>
        private const float MaxSpeed = 50f;
        private const float MinSpeed = 0f;

        [SerializeField]
        private HeadControlGameplayData gameplayData;

        private Rigidbody2D rigidBody;
        private SkeletonAnimation skeletonAnimation;

        private Timer enableInputTimer;
        private bool inputEnabled;

        public Vector2 TargetPosition { get; set; }

        public Vector2 CurrentPosition
        {
            get { return new Vector2(transform.position.x, transform.position.y); }
        }

        public Vector2 MovementOffset
        {
            get { return TargetPosition - CurrentPosition; }
        }

        public float Speed { get; set; }

        private void Awake()
        {
            rigidBody = GetComponent<Rigidbody2D>();
            skeletonAnimation = GetComponentInChildren<SkeletonAnimation>();
            // The timer is advanced with Time.deltaTime in Update, so 0.3 is in seconds of play
            // time, and it only counts while the game is Playing.
            enableInputTimer = new Timer(0.3f);
            enableInputTimer.OnTrigger += EnableInputTimer_OnTrigger;
            inputEnabled = false;

            AddMessengerListeners();

            Reset();
        }

        private void EnableInputTimer_OnTrigger()
        {
            inputEnabled = true;
        }

        private void AddMessengerListeners()
        {
            Messenger.AddListener("hc new game", Reset);
        }

        private void Start()
        {
            // A zero default mix makes the hit/idle switches instant instead of crossfading.
            skeletonAnimation.state.Data.DefaultMix = 0;
            skeletonAnimation.state.Complete += State_Complete;
        }

        private void State_Complete(Spine.AnimationState state, int trackIndex, int loopCount)
        {
            if (skeletonAnimation.AnimationName == AnimationHit)
            {
                skeletonAnimation.AnimationName = AnimationIdle;
                skeletonAnimation.loop = true;
            }
        }

        private void FixedUpdate()
        {
            // This is a proportional follow: the velocity shrinks as the bun nears the target. For
            // example, an offset of (1, 0) at Speed 40 gives (40, 0) units/s.
            rigidBody.velocity = (TargetPosition - CurrentPosition) * Speed;
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject.CompareTag("Ball"))
            {
                skeletonAnimation.AnimationName = AnimationHit;
                skeletonAnimation.loop = false;
            }
        }

        private void Update()
        {
            if (gameplayData.GameState == HeadControlGameState.Playing)
            {
                enableInputTimer.Update(Time.deltaTime);
                if (inputEnabled)
                {
                    if (TouchUtilities.Touching)
                    {
                        Vector2 touchPosition = Camera.main.ScreenToWorldPoint(TouchUtilities.TouchPosition);
                        // The target is only updated while touching. After release the bun keeps
                        // settling toward the last touched point.
                        MoveTo(touchPosition, 40f);
                    }
                }
            }
        }

        public void MoveTo(Vector2 position, float speed)
        {
            TargetPosition = ClampPosition(position);
            Speed = Mathf.Clamp(speed, MinSpeed, MaxSpeed);
        }

        private Vector2 ClampPosition(Vector2 position)
        {
            // x is clamped to ±2.7 and y is pinned to -3.4, so a touch at (5, 1) becomes (2.7,
            // -3.4).
            return new Vector2(
                Mathf.Clamp(position.x, -2.7f, 2.7f),
                -3.4f);
        }

        private void Reset()
        {
            // Vector2.zero clamps to (0, -3.4). Input stays locked until the restarted timer
            // fires.
            MoveTo(Vector2.zero, MaxSpeed);
            inputEnabled = false;
            enableInputTimer.Start();
        }
    }
}
