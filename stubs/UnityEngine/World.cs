// The engine stand-in's own part, beyond Unity's API: the one global world of objects, the frame
// loop (Start, FixedUpdate, the physics step, Update, then destruction), the scene list the host
// registers, and the contacts the host reports (there is no collision detection here).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class World
    {
        public const float FrameTime = 0.02f;
        /// <summary>
        /// Fixed here, while Unity reads gravity from Physics2D.gravity, which scripts can change.
        /// </summary>
        private static readonly Vector2 Gravity = new Vector2(0f, -9.81f);

        internal static List<GameObject> Objects = new List<GameObject>();
        internal static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        private static List<Object> destroyQueue = new List<Object>();
        private static List<KeyValuePair<GameObject, GameObject>> pendingExits = new List<KeyValuePair<GameObject, GameObject>>();
        private static List<KeyValuePair<GameObject, GameObject>> newContacts = new List<KeyValuePair<GameObject, GameObject>>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>Every live object, in the order it was made.</summary>
        public static IEnumerable<GameObject> AllObjects { get { return Objects.ToArray(); } }

        public static void RegisterScene(string name, Action build)
        {
            Scenes[name] = build;
        }

        /// <summary>A template (what a prefab asset is): it never runs, and its clones do.</summary>
        public static GameObject CreateTemplate(string name)
        {
            return new GameObject(name, true);
        }

        /// <summary>Destroys every object, kept ones too; the host starts each run from here.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null) DestroyNow(go);
            }
            Time.timeScale = 1f;
            Input.Clear();
            pendingExits.Clear();
            newContacts.Clear();
            destroyQueue.Clear();
        }

        /// <summary>Runs one frame of FrameTime seconds of game time.</summary>
        public static void Step()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.awoken && b.enabled) behaviours.Add(b);
                }
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            // FixedUpdate and the physics step run exactly once per frame with the same step.
            // Unity may run them zero or several times per rendered frame, at its own fixed step.
            if (Time.timeScale > 0f)
            {
                foreach (MonoBehaviour b in behaviours)
                {
                    if (Live(b) && b.started) Call(b, "FixedUpdate", null);
                }
                StepPhysics(FrameTime * Time.timeScale);
            }
            foreach (MonoBehaviour b in behaviours)
            {
                if (Live(b) && b.started) Call(b, "Update", null);
            }
            // No LateUpdate is called after Update, unlike Unity, which calls it every frame.
            Input.NextFrame();
            foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
            destroyQueue.Clear();
        }

        private static bool Live(Behaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
        }

        private static void StepPhysics(float dt)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                if (!body.isKinematic) body.velocity += Gravity * body.gravityScale * dt;
                go.transform.position += (Vector3)(body.velocity * dt);
            }
            foreach (KeyValuePair<GameObject, GameObject> pair in pendingExits)
            {
                Deliver(pair.Key, "OnCollisionExit2D", new Collision2D(pair.Value));
                Deliver(pair.Value, "OnCollisionExit2D", new Collision2D(pair.Key));
            }
            pendingExits = newContacts;
            newContacts = new List<KeyValuePair<GameObject, GameObject>>();
        }

        /// <summary>
        /// Reports that a and b touched: both get OnTriggerEnter2D when either collider is a
        /// trigger, else OnCollisionEnter2D, and OnCollisionExit2D a frame later. The
        /// message also goes to the object of the body the collider is attached to.
        /// </summary>
        public static void Contact(GameObject a, GameObject b)
        {
            Collider2D ca = a.GetComponent<Collider2D>();
            Collider2D cb = b.GetComponent<Collider2D>();
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                Deliver(a, "OnTriggerEnter2D", cb);
                Deliver(b, "OnTriggerEnter2D", ca);
            }
            else
            {
                Deliver(a, "OnCollisionEnter2D", new Collision2D(b));
                Deliver(b, "OnCollisionEnter2D", new Collision2D(a));
                newContacts.Add(new KeyValuePair<GameObject, GameObject>(a, b));
            }
        }

        private static void Deliver(GameObject target, string message, object argument)
        {
            if (!target.activeInHierarchy) return;
            target.SendMessage(message, argument);
            if (target.GetComponent<Rigidbody2D>() != null) return;
            for (Transform t = target.transform.parent; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody2D>() != null)
                {
                    t.gameObject.SendMessage(message, argument);
                    return;
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake", null);
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Call(c, "OnEnable", null);
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c.destroyed) continue;
                if (nowActive) Wake(c);
                else if (c.awoken && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable", null);
                if (go.activeInHierarchy != nowActive) return;
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, nowActive);
            }
        }

        internal static void QueueDestroy(Object o)
        {
            if (!destroyQueue.Contains(o)) destroyQueue.Add(o);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c.awoken && c is Behaviour && ((Behaviour)c).enabled && c.gameObject.activeInHierarchy) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components)
            {
                if (active && c.awoken && c is Behaviour && ((Behaviour)c).enabled) Call(c, "OnDisable", null);
                if (c.awoken) Call(c, "OnDestroy", null);
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            Objects.Remove(go);
        }

        /// <summary>Destroys what the next scene does not keep, then builds that scene.</summary>
        internal static void Load(Action build)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.transform.parent == null && !go.kept) DestroyNow(go);
            }
            build();
        }

        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component copy = pair.Value as Component;
                if (copy == null || copy is Transform) continue;
                for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only fields that hold an Object directly are pointed at the copies.
                        // References inside arrays or lists still point at the source's objects,
                        // while Unity's Instantiate redirects those too.
                        Object value = f.GetValue(copy) as Object;
                        Object mapped;
                        if (value != null && map.TryGetValue(value, out mapped)) f.SetValue(copy, mapped);
                    }
                }
            }
            clone.SetActive(source.activeSelf);
            return clone;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            copy.SetActive(false);
            copy.tag = source.tag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component cc = c.ShallowCopy();
                cc.gameObject = copy;
                cc.awoken = false;
                cc.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, copy.transform, map);
                childCopy.SetActive(child.gameObject.activeSelf);
            }
            return copy;
        }

        /// <summary>Calls a method by name on a component, private ones too, as Unity does.</summary>
        internal static void Call(Component c, string name, object argument)
        {
            MethodInfo method = Find(c.GetType(), name);
            if (method == null) return;
            object[] args = method.GetParameters().Length == 1 ? new[] { argument } : null;
            try
            {
                // A method that returns IEnumerator only builds its iterator here, so its body
                // never runs. Unity runs such a Start or collision message as a coroutine.
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (methods.TryGetValue(key, out method)) return method;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1) { method = m; break; }
                }
            }
            methods[key] = method;
            return method;
        }
    }
}
