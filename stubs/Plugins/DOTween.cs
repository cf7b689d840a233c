// Stand-in for the DOTween plug-in (not DOTween): linear tweens stepped on the engine's frames by one hidden runner.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Lists only some of DOTween's ease values; DOTween also offers curves such as Quart, Quint,
    /// Expo, Back, Elastic and Bounce.
    /// </summary>
    public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic, InCirc, OutCirc, InOutCirc }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal Action onStart;        // captures start values when the delay has passed
        internal Action<float> apply;          // sets the value for progress 0..1
        internal UnityEngine.Object target;
        internal float duration, delay, elapsed;
        internal bool started, finished;
        internal TweenCallback onComplete;
        internal Ease ease = Ease.Linear;      // kept only; progress is always linear

        // Advances by dt; returns true when the tween is over (completed or its target gone).
        internal bool Step(float dt)
        {
            if (finished) return true;
            if (target == null) { finished = true; return true; }
            elapsed += dt;
            if (elapsed < delay) return false;
            if (!started) { started = true; onStart?.Invoke(); }
            float t = duration <= 0f ? 1f : Math.Min(1f, (elapsed - delay) / duration);
            apply(t);
            if (t >= 1f) Finish();
            return finished;
        }

        void Finish()
        {
            finished = true;
            var cb = onComplete; onComplete = null;
            if (cb == null) return;
            try { cb(); } catch (Exception e) { Debug.LogException(e); }
        }
    }

    public class Tweener : Tween { }

    // The hidden runner: steps every live tween once per frame from its Update.
    internal sealed class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner runner;
        static readonly List<Tween> tweens = new List<Tween>();
        static readonly object gate = new object();

        internal static Tweener Add(UnityEngine.Object target, float duration, Action onStart, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, onStart = onStart, apply = apply };
            lock (gate)
            {
                if (runner == null)
                {
                    tweens.Clear(); // tweens of an earlier run (before Engine.Reset) are dropped
                    var go = new GameObject("[DOTween]");
                    DontDestroyOnLoad(go);
                    runner = go.AddComponent<DOTweenRunner>();
                }
                tweens.Add(t);
            }
            return t;
        }

        void Update()
        {
            Tween[] live;
            lock (gate) live = tweens.ToArray();
            float dt = Time.deltaTime;
            foreach (var t in live)
            {
                bool over;
                try { over = t.Step(dt); } catch (Exception e) { Debug.LogException(e); over = true; t.finished = true; }
                if (over) lock (gate) tweens.Remove(t);
            }
        }

        void OnDestroy()
        {
            lock (gate) if (runner == this || runner == null) { tweens.Clear(); runner = null; }
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
        /// <summary>
        /// Only stores the ease; DOTween shapes progress with the chosen curve and defaults to
        /// OutQuad, but every tween here moves linearly whatever is set.
        /// </summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
    }

    public static class ShortcutExtensions
    {
        static float Lerp(float a, float b, float t) => a + (b - a) * t;
        static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        static float Snap(float v, bool snap) => snap ? (float)Math.Round(v) : v;
        static Vector3 Snap(Vector3 v, bool snap) => snap ? new Vector3(Snap(v.x, true), Snap(v.y, true), Snap(v.z, true)) : v;

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = default;
            return DOTweenRunner.Add(target, duration, () => from = target.localPosition,
                t => target.localPosition = Snap(t >= 1f ? endValue : Lerp(from, endValue, t), snapping));
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTweenRunner.Add(target, duration, () => from = target.localPosition.x, t =>
            {
                var p = target.localPosition; p.x = Snap(t >= 1f ? endValue : Lerp(from, endValue, t), snapping); target.localPosition = p;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            float from = 0;
            return DOTweenRunner.Add(target, duration, () => from = target.localPosition.y, t =>
            {
                var p = target.localPosition; p.y = Snap(t >= 1f ? endValue : Lerp(from, endValue, t), snapping); target.localPosition = p;
            });
        }

        // Relative and blendable: each step adds only the part of byValue covered since the last step.
        public static Tweener DOBlendableLocalMoveBy(this Transform target, Vector3 byValue, float duration, bool snapping = false)
        {
            Vector3 done = Vector3.zero;
            return DOTweenRunner.Add(target, duration, null, t =>
            {
                var now = Snap(t >= 1f ? byValue : Lerp(Vector3.zero, byValue, t), snapping);
                target.localPosition = target.localPosition + (now - done);
                done = now;
            });
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default;
            return DOTweenRunner.Add(target, duration, () => from = target.localScale,
                t => target.localScale = t >= 1f ? endValue : Lerp(from, endValue, t));
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTweenRunner.Add(target, duration, () => from = target.localScale.x, t =>
            {
                var s = target.localScale; s.x = t >= 1f ? endValue : Lerp(from, endValue, t); target.localScale = s;
            });
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            float from = 0;
            return DOTweenRunner.Add(target, duration, () => from = target.localScale.y, t =>
            {
                var s = target.localScale; s.y = t >= 1f ? endValue : Lerp(from, endValue, t); target.localScale = s;
            });
        }

        // Fast: each axis takes the short way round; FastBeyond360: the angles are interpolated as written (whole turns kept).
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            Vector3 from = default, to = endValue;
            return DOTweenRunner.Add(target, duration, () =>
            {
                from = target.localEulerAngles;
                // WorldAxisAdd and LocalAxisAdd take the same per-axis shortest-way path as Fast
                // here, so endValue is an absolute target; in DOTween those two modes add endValue
                // to the current rotation as a relative amount.
                if (mode != RotateMode.FastBeyond360)
                    to = new Vector3(from.x + Delta(from.x, endValue.x), from.y + Delta(from.y, endValue.y), from.z + Delta(from.z, endValue.z));
            }, t => target.localEulerAngles = t >= 1f ? endValue : Lerp(from, to, t));
        }

        static float Delta(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f; else if (d < -180f) d += 360f;
            return d;
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOColor(this Image target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);
        public static Tweener DOColor(this Text target, Color endValue, float duration) => DOColor((Graphic)target, endValue, duration);

        static Tweener DOColor(Graphic target, Color endValue, float duration)
        {
            Color from = default;
            return DOTweenRunner.Add(target, duration, () => from = target.color,
                t => target.color = t >= 1f ? endValue : Color.Lerp(from, endValue, t));
        }
    }

    public static class DOTweenModuleAudio
    {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            float from = 0;
            return DOTweenRunner.Add(target, duration, () => from = target.volume,
                t => target.volume = t >= 1f ? endValue : from + (endValue - from) * t);
        }
    }
}
