// Stand-in for Unity's assets and plain components: sprites, materials, clips and text assets;
// audio and rendering, which only hold their state; the physics bodies and colliders (World moves
// the Rigidbody2D bodies; the host reports contacts).
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        public float pitch = 1f;
        public bool loop;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// This only sets the flag: no sound plays, time stays put, and isPlaying stays true even
        /// after a point where Unity would have ended a non-looping clip.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; time = 0f; }
    }

    public class Renderer : Component
    {
        /// <summary>
        /// This is a plain field here, while Unity's material getter returns a per-renderer copy.
        /// </summary>
        public Material material;
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class CanvasGroup : Behaviour
    {
        public bool interactable = true;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool isKinematic;
        public float angularVelocity;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public virtual Bounds bounds { get { return new Bounds(Center, Vector3.zero); } }

        /// <summary>
        /// The offset is scaled but not rotated here, whereas Unity's collider bounds follow the
        /// object's rotation.
        /// </summary>
        protected Vector3 Center { get { return transform.position + Vector3.Scale(transform.lossyScale, offset); } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(Center, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), 0f));
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds
        {
            get
            {
                float d = 2f * radius * Mathf.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
                return new Bounds(Center, new Vector3(d, d, 0f));
            }
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        public override Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(Center, Vector3.zero);
                bool first = true;
                foreach (Vector2 p in points)
                {
                    Bounds point = new Bounds(Center + Vector3.Scale(transform.lossyScale, p), Vector3.zero);
                    if (first) b = point; else b.Encapsulate(point);
                    first = false;
                }
                return b;
            }
        }
    }

    public class Collision2D
    {
        public Collision2D(GameObject other) { gameObject = other; }

        public GameObject gameObject { get; private set; }
    }
}
