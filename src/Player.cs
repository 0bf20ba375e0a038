/*
 * Sets the Rigidbody2D velocity each physics step to the gap to TargetPosition times Speed, so the
 * body slows as it nears its target. Targets are clamped to the player's half and the field
 * bounds, and speeds are clamped to 0–50. Each frame Update hands control to the attached
 * PlayerController, and ball collisions are forwarded to it.
 */
using UnityEngine;

public class Player : MonoBehaviour {

    private const float MaxSpeed = 50f;
    private const float MinSpeed = 0f;
    private const float DefaultSpeed = 40f;

    private Rigidbody2D rigidBody;
    private CircleCollider2D circleCollider;

    [SerializeField]
    private FieldAreas controlledArea;

    private PlayerController _controller;

    public Vector2 TargetPosition { get; set; }

    public float Speed { get; set; }

    public PlayerController Controller {
        get { return _controller; }
        set {
            // The previous controller loses its Player reference; its mode and Reset calls check
            // that reference. The value must be non-null.
            if (_controller != null) _controller.Player = null;
            _controller = value;
            _controller.Player = this;
        }
    }

    public FieldAreas ControlledArea { get { return controlledArea; } }

    private SpriteRenderer flagLogo;

    private void Awake() {
        rigidBody = GetComponent<Rigidbody2D>();
        circleCollider = GetComponent<CircleCollider2D>();
        flagLogo = transform.GetChild(0).GetComponent<SpriteRenderer>();
    }

    private void Start() {
        TargetPosition = transform.position;
        Speed = 0;
    }

    private void FixedUpdate() {
        // Example: 1 unit away at Speed 5 gives velocity 5, and 0.1 away gives 0.5, so the body
        // eases in.
        rigidBody.velocity = (TargetPosition - new Vector2(transform.position.x, transform.position.y)) * Speed;
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Ball") && Controller != null) Controller.OnBallCollision();
    }

    public void SetLogo(Team team) {
        flagLogo.sprite = Resources.Load<Sprite>(team.PuckPath);
    }

    public void Flip() {
        flagLogo.gameObject.transform.rotation = Quaternion.Euler(0, 0, 180);
        flagLogo.gameObject.transform.localPosition = new Vector3(0, 0.03f, 0); //Align
    }

    private void Update() {
        // A controller must be assigned before the first frame.
        Controller.Update();
    }

    public void MoveTo(Vector2 position) {
        MoveTo(position, DefaultSpeed);
    }

    public void MoveTo(Vector2 position, float speed) {
        TargetPosition = ClampPosition(position);
        Speed = Mathf.Clamp(speed, MinSpeed, MaxSpeed);
    }

    public void ResetPosition(Vector2 position) {
        position = ClampPosition(position);
        transform.position = new Vector3(position.x, position.y, transform.position.z);
        Stop();
    }

    public void Stop() {
        // With the target at the current position and both speed and velocity zeroed, FixedUpdate
        // keeps the body still.
        TargetPosition = transform.position;
        Speed = MinSpeed;
        rigidBody.velocity = Vector2.zero;
    }

    private Vector2 ClampPosition(Vector2 position) {
        // Top targets cannot go below y = 0 and Bottom targets cannot go above it. Example: a
        // Bottom target (2, 1) becomes (1.74, 0).
        if (controlledArea == FieldAreas.Top) {
            position.y = Mathf.Max(0, position.y);
        }
        else if (controlledArea == FieldAreas.Bottom) {
            position.y = Mathf.Min(0, position.y);
        }
        return new Vector2(
            Mathf.Clamp(position.x, -1.74f, 1.74f),
            Mathf.Clamp(position.y, -3.70f, 3.70f)
            );
    }

}
