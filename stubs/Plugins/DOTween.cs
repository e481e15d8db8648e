// Stand-in for the DOTween tweening library (DG.Tweening): tweeners, sequences and the shortcut and
// settings extensions the game calls. A hidden "[DOTween]" runner object advances every playing
// tween by the scaled Time.deltaTime once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease { Linear, InQuad, OutQuad, InOutQuad, OutBack, InExpo }

    public abstract class Tween
    {
        internal float duration, elapsed;
        internal int loops = 1;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, complete;
        int doneLoops;

        internal float FullDuration { get { return duration * Mathf.Max(loops, 1); } }
        internal virtual bool TargetGone { get { return false; } }

        // Shows the state at `time` seconds into the current loop.
        internal abstract void Apply(float time);

        // Moves to `t` seconds after creation (all loops included); -1 loops never end.
        internal void Goto(float t)
        {
            if (complete) return;
            elapsed = t;
            if (t < 0) return;
            if (loops >= 0 && t >= duration * loops)
            {
                Apply(duration);
                complete = true;
                return;
            }
            int loop = duration > 0 ? (int)(t / duration) : 0;
            if (loop > doneLoops)
            {
                Apply(duration);
                doneLoops = loop;
            }
            Apply(t - loop * duration);
        }

        internal void Rewind()
        {
            complete = false;
            elapsed = 0;
            doneLoops = 0;
        }
    }

    // Drives a value from the one it has when the tween starts playing to the end value.
    public class Tweener : Tween
    {
        readonly UnityEngine.Object target;
        readonly Func<Action<float>> begin;
        Action<float> set;

        internal Tweener(UnityEngine.Object target, float duration, Func<Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        internal override bool TargetGone { get { return target == null; } }

        internal override void Apply(float time)
        {
            if (set == null) set = begin();
            set(Evaluate(ease, duration > 0 ? time / duration : 1));
        }

        static float Evaluate(Ease ease, float x)
        {
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InQuad: return x * x;
                case Ease.InOutQuad: return x < 0.5f ? 2 * x * x : 1 - 2 * (1 - x) * (1 - x);
                case Ease.OutBack:
                    const float s = 1.70158f;
                    x -= 1;
                    return x * x * ((s + 1) * x + s) + 1;
                case Ease.InExpo: return x <= 0 ? 0 : Mathf.Pow(2, 10 * (x - 1));
                default: return 1 - (1 - x) * (1 - x);
            }
        }

        internal static Tweener To(UnityEngine.Object target, float d, Func<float> get, Action<float> set, float end)
        {
            return DOTweenRunner.Play(new Tweener(target, d, () => { float a = get(); return k => set(Mathf.LerpUnclamped(a, end, k)); }));
        }

        internal static Tweener To(UnityEngine.Object target, float d, Func<Vector3> get, Action<Vector3> set, Vector3 end)
        {
            return DOTweenRunner.Play(new Tweener(target, d, () => { Vector3 a = get(); return k => set(Vector3.LerpUnclamped(a, end, k)); }));
        }
    }

    // Children run on one timeline: Append puts one after the end.
    public class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> starts = new List<float>();
        float last;

        internal override bool TargetGone { get { return children.Exists(c => c.TargetGone); } }

        internal Sequence Insert(float at, Tween t)
        {
            DOTweenRunner.Tweens.Remove(t);
            children.Add(t);
            starts.Add(at);
            duration = Mathf.Max(duration, at + t.FullDuration);
            return this;
        }

        /// <summary>
        /// The sequence's own ease is never used, so its timeline always runs linearly, whereas in
        /// DOTween SetEase on a Sequence eases the whole timeline.
        /// </summary>
        internal override void Apply(float time)
        {
            // Going back in time means a new loop: the children play again from their start values.
            if (time < last) children.ForEach(c => c.Rewind());
            last = time;
            // At its end the sequence finishes every child.
            for (int i = 0; i < children.Count; i++) children[i].Goto(time >= duration ? float.MaxValue : time - starts[i]);
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return DOTweenRunner.Play(new Sequence());
        }
    }

    class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        internal static List<Tween> Tweens
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("[DOTween]");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<DOTweenRunner>();
                }
                return instance.tweens;
            }
        }

        internal static T Play<T>(T t) where T : Tween
        {
            Tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (!t.TargetGone) t.Goto(t.elapsed + Time.deltaTime);
                if (t.TargetGone || t.complete && t.autoKill) tweens.Remove(t);
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOLocalMove(this Transform t, Vector3 end, float d, bool snapping = false)
        {
            return Tweener.To(t, d, () => t.localPosition, v => t.localPosition = Snap(v, snapping), end);
        }

        public static Tweener DOScale(this Transform t, float end, float d)
        {
            return t.DOScale(new Vector3(end, end, end), d);
        }

        public static Tweener DOScale(this Transform t, Vector3 end, float d)
        {
            return Tweener.To(t, d, () => t.localScale, v => t.localScale = v, end);
        }

        static float Snap(float x, bool snapping)
        {
            return snapping ? Mathf.Round(x) : x;
        }

        static Vector3 Snap(Vector3 v, bool snapping)
        {
            return new Vector3(Snap(v.x, snapping), Snap(v.y, snapping), Snap(v.z, snapping));
        }
    }

    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this Image g, float end, float d)
        {
            return Fade(g, end, d);
        }

        public static Tweener DOFade(this Text g, float end, float d)
        {
            return Fade(g, end, d);
        }

        static Tweener Fade(Graphic g, float end, float d)
        {
            return Tweener.To(g, d, () => g.color.a, a => g.color = new Color(g.color.r, g.color.g, g.color.b, a), end);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetAutoKill<T>(this T t) where T : Tween
        {
            return t.SetAutoKill(true);
        }

        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
        {
            t.autoKill = autoKill;
            return t;
        }

        /// <summary>
        /// The count is stored as given, so 0 makes the tween finish on its first update (Goto
        /// compares t with duration * 0), whereas DOTween turns 0 into one loop.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            return s.Insert(s.duration, t);
        }
    }
}
