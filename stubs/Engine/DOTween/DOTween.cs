// Stand-in for DOTween (DG.Tweening): tweens interpolate their target on the frame loop (Time.deltaTime), then call OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// This stub has only these two eases, unlike DOTween, whose Ease also offers Linear, InQuad,
    /// InOutSine and many more curves.
    /// </summary>
    public enum Ease { OutQuad = 1, OutSine }
    /// <summary>
    /// DOTween's RotateMode also has WorldAxisAdd and LocalAxisAdd, which this stub lacks.
    /// </summary>
    public enum RotateMode { Fast, FastBeyond360 }
    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration, position;
        internal Ease ease = Ease.OutQuad;
        internal bool autoKill = true, backwards, playing = true, started, killed;
        internal TweenCallback onStart, onComplete;

        // Plays from where it is back to the start value.
        public void PlayBackwards() { if (!killed) { backwards = true; playing = true; } }

        internal abstract void Begin();
        internal abstract void Apply(float eased);

        internal void Step(float dt)
        {
            if (!started) { started = true; Begin(); onStart?.Invoke(); }
            position += backwards ? -dt : dt;
            if (!backwards && position >= duration)
            {
                position = duration; Apply(1); playing = false;
                if (autoKill) killed = true;
                onComplete?.Invoke();
            }
            else if (backwards && position <= 0) { position = 0; Apply(0); playing = false; }
            else Apply(Eval(ease, position / duration));
        }

        private static float Eval(Ease e, float t)
        {
            switch (e)
            {
                case Ease.OutQuad: return -t * (t - 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                default: return t;
            }
        }
    }

    public abstract class Tweener : Tween { }

    internal sealed class Tweener<T> : Tweener
    {
        internal Func<T> get; internal Action<T> set; internal Func<T, T, float, T> lerp; internal T from, to;
        internal override void Begin() { from = get(); }
        internal override void Apply(float eased) { set(lerp(from, to, eased)); }
    }

    // Advances every live tween once per frame; a fresh one is made after EngineLoop.Reset destroyed the old.
    internal sealed class TweenRunner : MonoBehaviour
    {
        private static TweenRunner instance;
        private static readonly List<Tween> tweens = new List<Tween>();

        internal static Tweener Add<T>(UnityEngine.Object target, Func<T> get, Action<T> set, T to, float d, Func<T, T, float, T> lerp)
        {
            if (instance == null)
            {
                tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<TweenRunner>();
            }
            var t = new Tweener<T> { target = target, get = get, set = set, to = to, duration = d, lerp = lerp };
            tweens.Add(t);
            return t;
        }

        private void Update()
        {
            float dt = Time.deltaTime;
            foreach (var t in tweens.ToArray())
            {
                if (t.target == null) t.killed = true; // target destroyed: the tween dies silently
                if (!t.killed && t.playing) t.Step(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class TweenExtensions
    {
        public static bool IsActive(this Tween t) => t != null && !t.killed;
        /// <summary>
        /// In this stub Kill only marks the tween dead and takes no argument. DOTween's Kill has an
        /// optional complete flag that first jumps the tween to its end value.
        /// </summary>
        public static void Kill(this Tween t) { t.killed = true; }
        // Back to the start value, paused.
        public static void Rewind(this Tween t)
        {
            if (t.started) t.Apply(0);
            t.position = 0; t.backwards = false; t.playing = false;
        }
    }

    public static class ShortcutExtensions
    {
        private static float F(float a, float b, float t) => a + (b - a) * t;
        private static Vector3 V3(Vector3 a, Vector3 b, float t) => new Vector3(F(a.x, b.x, t), F(a.y, b.y, t), F(a.z, b.z, t));
        private static Vector2 V2(Vector2 a, Vector2 b, float t) => new Vector2(F(a.x, b.x, t), F(a.y, b.y, t));
        private static Color C(Color a, Color b, float t) => new Color(F(a.r, b.r, t), F(a.g, b.g, t), F(a.b, b.b, t), F(a.a, b.a, t));
        private static float Wrap(float a, float b) => a + ((b - a) % 360 + 540) % 360 - 180; // nearest angle equal to b

        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
            => TweenRunner.Add(t, () => t.localScale, v => t.localScale = v, endValue, duration, V3);

        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
            => TweenRunner.Add(t, () => t.localScale.y, v => { var s = t.localScale; s.y = v; t.localScale = s; }, endValue, duration, F);

        public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration)
            => TweenRunner.Add(t, () => t.localPosition, v => t.localPosition = v, endValue, duration, V3);

        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration)
            => TweenRunner.Add(t, () => t.localPosition.y, v => { var p = t.localPosition; p.y = v; t.localPosition = p; }, endValue, duration, F);

        // Euler angles are interpolated: FastBeyond360 turns the full difference, Fast the shortest way.
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => TweenRunner.Add(t, () => t.eulerAngles, v => t.rotation = Quaternion.Euler(v), endValue, duration,
                mode == RotateMode.FastBeyond360 ? V3 : (a, b, k) => V3(a, new Vector3(Wrap(a.x, b.x), Wrap(a.y, b.y), Wrap(a.z, b.z)), k));

        public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration)
            => TweenRunner.Add(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration, V2);

        public static Tweener DOColor(this Graphic g, Color endValue, float duration)
            => TweenRunner.Add(g, () => g.color, v => g.color = v, endValue, duration, C);
    }
}
