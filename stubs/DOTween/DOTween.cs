// Stand-in for DOTween (DG.Tweening): a working tween engine. Tweens and sequences advance on the
// engine's frame loop by game time, callbacks fire at their times, loops (Yoyo too) and the
// eases the scripts name are applied. A tween whose target is destroyed is killed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// This stub's Ease holds only the curves listed here, while DOTween's Ease also has the rest
    /// of the In, Out and InOut families (such as InCubic and InOutQuad) and the Flash eases.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, OutCubic, InQuint, OutQuint, OutCirc, InOutBack, OutElastic }

    public enum LoopType { Restart, Yoyo }

    public abstract class Tween
    {
        internal Ease ease = Ease.OutQuad;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool active = true;
        internal TweenCallback onKill;
        private float elapsed;

        internal abstract float Length { get; }

        internal abstract bool TargetLost { get; }

        /// <summary>Brings the tween from position <paramref name="from"/> to <paramref name="to"/> within one loop.</summary>
        internal abstract void Render(float from, float to);

        internal virtual void Restart() { }

        public bool IsActive() { return active; }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete && loops != -1) Advance(float.MaxValue);
            if (!active) return;
            active = false;
            DOTween.Remove(this);
            if (onKill != null) onKill();
        }

        internal void Advance(float dt)
        {
            if (TargetLost) { Kill(); return; }
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
                delay = 0f;
            }
            float length = Length;
            float total = loops == -1 ? float.MaxValue : length * loops;
            float previous = elapsed;
            elapsed = Math.Min(elapsed + dt, total);
            if (length <= 0f)
            {
                Render(0f, 0f);
            }
            else
            {
                int loop = (int)Math.Floor(previous / length + 1e-6);
                if (loops != -1 && loop > loops - 1) loop = loops - 1;
                while (true)
                {
                    float loopStart = loop * length, loopEnd = loopStart + length;
                    bool backward = loopType == LoopType.Yoyo && loop % 2 == 1;
                    float end = Math.Min(elapsed, loopEnd);
                    float a = Math.Max(previous - loopStart, 0f), b = end - loopStart;
                    Render(backward ? length - a : a, backward ? length - b : b);
                    if (elapsed < loopEnd || end >= total) break;
                    previous = loopEnd;
                    loop++;
                    if (loopType == LoopType.Restart) Restart();
                }
            }
            if (elapsed >= total)
            {
                active = false;
                DOTween.Remove(this);
                if (onKill != null) onKill();
            }
        }
    }

    public sealed class Tweener : Tween
    {
        private readonly UnityEngine.Object target;
        private readonly float duration;
        private readonly Func<Action<float>> setup;
        private Action<float> apply;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> setup)
        {
            this.target = target;
            this.duration = duration;
            this.setup = setup;
            DOTween.Add(this);
        }

        internal override float Length { get { return duration; } }

        internal override bool TargetLost { get { return target == null; } }

        internal override void Render(float from, float to)
        {
            if (target == null) return;
            if (apply == null) apply = setup();
            apply(duration <= 0f ? 1f : Eases.Evaluate(ease, to / duration));
        }
    }

    public sealed class Sequence : Tween
    {
        private class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        private readonly List<Item> items = new List<Item>();
        private float duration;
        private float lastInsert;

        internal Sequence() { DOTween.Add(this); }

        internal override float Length { get { return duration; } }

        internal override bool TargetLost
        {
            get { return items.Exists(i => i.tween != null) && items.TrueForAll(i => i.tween == null || i.tween.TargetLost); }
        }

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops) return duration;
            return loops == -1 ? float.PositiveInfinity : duration * loops;
        }

        public Sequence Append(Tween t) { return Insert(duration, t); }

        public Sequence Join(Tween t) { return Insert(lastInsert, t); }

        public Sequence Insert(float atPosition, Tween t)
        {
            DOTween.Remove(t);
            items.Add(new Item { at = atPosition + t.delay, tween = t });
            lastInsert = atPosition;
            duration = Math.Max(duration, atPosition + t.delay + t.Duration());
            t.delay = 0f;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback) { return InsertCallback(duration, callback); }

        public Sequence InsertCallback(float atPosition, TweenCallback callback)
        {
            items.Add(new Item { at = atPosition, callback = callback });
            duration = Math.Max(duration, atPosition);
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>
        /// Loops can be set only on sequences here, whereas DOTween's SetLoops is an extension for
        /// every tween, with -1 meaning infinite.
        /// </summary>
        public Sequence SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            this.loopType = loopType;
            return this;
        }

        /// <summary>
        /// OnKill also exists only for sequences here, while DOTween offers it, and callbacks such
        /// as OnComplete, on every tween.
        /// </summary>
        public Sequence OnKill(TweenCallback action)
        {
            onKill = action;
            return this;
        }

        internal override void Render(float from, float to)
        {
            bool forward = to >= from;
            for (int n = 0; n < items.Count; n++)
            {
                Item item = items[forward ? n : items.Count - 1 - n];
                if (item.callback != null)
                {
                    if (forward && !item.fired && item.at <= to)
                    {
                        item.fired = true;
                        item.callback();
                    }
                    continue;
                }
                float length = item.tween.Duration();
                float lo = Math.Min(from, to), hi = Math.Max(from, to);
                if (item.at > hi || item.at + length < lo) continue;
                item.tween.Render(Clamp(from - item.at, length), Clamp(to - item.at, length));
            }
        }

        internal override void Restart()
        {
            foreach (Item item in items)
            {
                item.fired = false;
                if (item.tween != null) item.tween.Restart();
            }
        }

        private static float Clamp(float v, float length)
        {
            return v < 0f ? 0f : v > length ? length : v;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// Only a sequence can get loops here, so for any other tween this is its length; DOTween's
        /// Duration also takes an includeLoops argument for every tween.
        /// </summary>
        public static float Duration(this Tween t)
        {
            Sequence s = t as Sequence;
            return s != null ? s.Duration() : t.Length * Math.Max(t.loops, 1);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => { Color from = target.color; return t => target.color = Color.LerpUnclamped(from, endValue, t); });
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => { Color from = target.color; return t => target.color = Color.LerpUnclamped(from, endValue, t); });
        }

        public static Tweener DOColor(this Outline target, Color endValue, float duration)
        {
            return new Tweener(target, duration, () => { Color from = target.effectColor; return t => target.effectColor = Color.LerpUnclamped(from, endValue, t); });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localScale; return t => target.localScale = Vector3.LerpUnclamped(from, endValue, t); });
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.position.x;
                return t =>
                {
                    float x = from + (endValue - from) * t;
                    target.position = new Vector3(snapping ? (float)Math.Round(x) : x, target.position.y, target.position.z);
                };
            });
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, duration, () => { Vector3 from = target.localPosition; return t => target.localPosition = Vector3.LerpUnclamped(from, endValue, t); });
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return new Tweener(target, duration, () =>
            {
                float from = target.anchoredPosition.x;
                return t => target.anchoredPosition = new Vector2(from + (endValue - from) * t, target.anchoredPosition.y);
            });
        }
    }

    /// <summary>The curves, from 0 to 1 over the tween's time; Back and Elastic overshoot.</summary>
    internal static class Eases
    {
        public static float Evaluate(Ease ease, float x)
        {
            double t = x < 0f ? 0f : x > 1f ? 1f : x;
            switch (ease)
            {
                case Ease.Linear: return (float)t;
                case Ease.InSine: return (float)(1 - Math.Cos(t * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * t) - 1) / 2);
                case Ease.InQuad: return (float)(t * t);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - t, 3));
                case Ease.InQuint: return (float)Math.Pow(t, 5);
                case Ease.OutQuint: return (float)(1 - Math.Pow(1 - t, 5));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
                case Ease.InOutBack:
                    const double c = 1.70158 * 1.525;
                    return (float)(t < 0.5
                        ? Math.Pow(2 * t, 2) * ((c + 1) * 2 * t - c) / 2
                        : (Math.Pow(2 * t - 2, 2) * ((c + 1) * (t * 2 - 2) + c) + 2) / 2);
                case Ease.OutElastic:
                    if (t == 0 || t == 1) return (float)t;
                    return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                default: return (float)(1 - (1 - t) * (1 - t)); // OutQuad, DOTween's default
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static Runner runner;

        public static Sequence Sequence() { return new Sequence(); }

        internal static void Add(Tween t)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t) { tweens.Remove(t); }

        /// <summary>Advances every tween on the engine's frame loop; its loss ends them all.</summary>
        internal sealed class Runner : MonoBehaviour
        {
            private void Update()
            {
                foreach (Tween t in tweens.ToArray())
                {
                    if (t.active) t.Advance(Time.deltaTime);
                }
            }

            private void OnDestroy()
            {
                tweens.Clear();
            }
        }
    }
}
