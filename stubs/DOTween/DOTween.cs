// Stand-in for the DOTween tween library (DG.Tweening): tweens move, scale or jump a transform
// towards their end over their duration on the player loop; a Sequence runs appended steps one
// after another and joined ones together; OnComplete fires at the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    /// <summary>
    /// Only three eases exist in this stub, unlike DOTween's Ease, which has many more (sine, expo,
    /// elastic, bounce and others); any value other than Linear or OutCubic is computed as OutQuad.
    /// </summary>
    public enum Ease { Linear, OutQuad, OutCubic }

    public abstract class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool completed;
        internal bool killed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal object target;

        /// <summary>Moves the tween to this time since its start.</summary>
        internal void Goto(float time)
        {
            if (killed || completed) return;
            elapsed = time;
            if (!started) { started = true; Begin(); }
            // Loops (-1: endless) replay the span; a Yoyo loop runs every second one backwards.
            int loop = duration <= 0 ? 0 : (int)Math.Min(time / duration, int.MaxValue);
            bool end = duration <= 0 || loops >= 0 && loop >= loops;
            if (end) loop = Math.Max(loops, 1) - 1;
            float p = end ? 1 : time / duration - loop;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
            Apply(p, Eval(ease, p));
            if (end)
            {
                completed = true;
                onComplete?.Invoke();
            }
        }

        internal float FullDuration { get { return loops < 0 ? float.PositiveInfinity : duration * loops; } }
        internal virtual void Begin() { }
        internal abstract void Apply(float linear, float eased);

        private static float Eval(Ease e, float p)
        {
            switch (e)
            {
                case Ease.Linear: return p;
                case Ease.OutCubic: return 1 - (1 - p) * (1 - p) * (1 - p);
                default: return 1 - (1 - p) * (1 - p);
            }
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 end;
        private readonly Func<Vector3, Vector3, float, float, Vector3> path;
        private Vector3 start;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration,
            Func<Vector3, Vector3, float, float, Vector3> path = null)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.end = end;
            this.duration = duration;
            this.path = path;
        }

        internal override void Begin() { start = getter(); }

        internal override void Apply(float linear, float eased)
        {
            if (target is UnityEngine.Object && !(UnityEngine.Object)target) { killed = true; return; }
            setter(path != null ? path(start, end, linear, eased) : Vector3.LerpUnclamped(start, end, eased));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> steps = new List<KeyValuePair<float, Tween>>();
        private float lastStart;

        internal Sequence() { ease = Ease.Linear; }

        private Sequence Place(float at, Tween t)
        {
            DOTween.Detach(t);
            steps.Add(new KeyValuePair<float, Tween>(at, t));
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        public Sequence Append(Tween t) { lastStart = duration; return Place(duration, t); }
        public Sequence Join(Tween t) { return Place(lastStart, t); }

        internal override void Apply(float linear, float eased)
        {
            float now = eased * duration;
            foreach (KeyValuePair<float, Tween> s in steps)
            {
                if (now >= s.Key) s.Value.Goto(now - s.Key);
            }
        }
    }

    public static class DOTween
    {
        private static readonly List<Tween> running = new List<Tween>();

        static DOTween()
        {
            PlayerLoop.onFrame += Update;
            PlayerLoop.onReset += () => running.Clear();
        }

        internal static T Start<T>(T t) where T : Tween
        {
            running.Add(t);
            return t;
        }

        internal static void Detach(Tween t) { running.Remove(t); }

        public static Sequence Sequence() { return Start(new Sequence()); }

        private static void Update(float dt)
        {
            foreach (Tween t in running.ToArray())
            {
                if (!t.killed && !t.completed) t.Goto(t.elapsed + dt);
                if (t.killed || t.completed) running.Remove(t);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
    }

    public static class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t.killed) return;
            if (complete && !t.completed) t.Goto(t.FullDuration);
            t.killed = true;
        }

    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored in this stub; in DOTween, true rounds every value the tween sets to
        /// a whole number.
        /// </summary>
        public static Tweener DOMove(this Transform tr, Vector3 end, float duration, bool snapping = false)
        {
            return DOTween.Start(new Tweener(tr, () => tr.position, v => tr.position = v, end, duration));
        }

        /// <summary>
        /// snapping is ignored here too, unlike DOTween, where it rounds the y value the tween
        /// sets.
        /// </summary>
        public static Tweener DOMoveY(this Transform tr, float end, float duration, bool snapping = false)
        {
            return DOTween.Start(new Tweener(tr, () => tr.position, v => tr.position = new Vector3(tr.position.x, v.y, tr.position.z), new Vector3(0, end, 0), duration));
        }

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration)
        {
            return DOTween.Start(new Tweener(tr, () => tr.localScale, v => tr.localScale = v, end, duration));
        }

        public static Tweener DOScale(this Transform tr, float end, float duration)
        {
            return tr.DOScale(new Vector3(end, end, end), duration);
        }

        /// <summary>Moves to the end along numJumps arcs of jumpPower height.</summary>
        public static Sequence DOJump(this Transform tr, Vector3 end, float jumpPower, int numJumps, float duration, bool snapping = false)
        {
            // snapping is ignored, unlike DOTween, where it rounds the positions along the jumps
            // to whole numbers.
            int jumps = Math.Max(1, numJumps);
            Tweener move = new Tweener(tr, () => tr.position, v => tr.position = v, end, duration,
                (a, b, linear, eased) =>
                {
                    Vector3 p = Vector3.LerpUnclamped(a, b, linear);
                    float local = linear * jumps % 1f;
                    p.y += jumpPower * 4 * local * (1 - local);
                    return p;
                });
            Sequence s = DOTween.Sequence();
            s.Append(move);
            s.target = tr;
            return s;
        }
    }
}
