// A small working replacement of the DOTween plug-in (DG.Tweening), with only the members that the
// scripts call. Not DOTween's code. Tweens are driven by the engine stand-in's frames, from a
// behaviour on an object of their own, as the plug-in is in Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, InBack, InOutQuad }

    public delegate void TweenCallback();

    public abstract class Tween
    {
        internal UnityEngine.Object target;
        internal float duration;
        internal float elapsed;
        /// <summary>
        /// Tweens start with the Linear ease in this stub. DOTween's default ease is OutQuad unless
        /// its settings change it.
        /// </summary>
        internal Ease ease = Ease.Linear;
        internal TweenCallback onComplete;
        internal int createdFrame = Time.frameCount;
        private bool started;

        protected abstract void Begin();
        protected abstract void Apply(float easedTime, bool end);

        /// Moves the tween on by deltaTime; returns true once it has ended.
        internal bool Step(float deltaTime)
        {
            if (!started)
            {
                started = true;
                Begin();
            }
            elapsed += deltaTime;
            bool end = elapsed + 1e-5f >= duration;
            Apply(end ? 1f : Evaluate(ease, elapsed / duration), end);
            return end;
        }

        private static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.InBack:
                    const float s = 1.70158f;
                    return t * t * ((s + 1) * t - s);
                case Ease.InOutQuad:
                    return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
                default:
                    return t;
            }
        }
    }

    public abstract class Tweener : Tween { }

    /// Shakes a transform around the position it had when the shake started, and ends there.
    internal sealed class Shaker : Tweener
    {
        internal Transform transform;
        internal Vector3 strength;
        internal bool fadeOut;
        private Vector3 start;

        protected override void Begin() => start = transform.position;

        protected override void Apply(float t, bool end)
        {
            float scale = end ? 0 : fadeOut ? 1 - t : 1;
            transform.position = start + new Vector3(
                UnityEngine.Random.Range(-1f, 1f) * strength.x,
                UnityEngine.Random.Range(-1f, 1f) * strength.y,
                UnityEngine.Random.Range(-1f, 1f) * strength.z) * scale;
        }
    }

    /// Tweens a value from what getter reads when the tween starts to endValue.
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly T endValue;
        private readonly Func<T, T, float, T> interpolate;
        private T startValue;

        internal ValueTweener(UnityEngine.Object target, Func<T> getter, Action<T> setter, T endValue, Func<T, T, float, T> interpolate)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.interpolate = interpolate;
        }

        protected override void Begin() => startValue = getter();

        protected override void Apply(float t, bool end) => setter(end ? endValue : interpolate(startValue, endValue, t));
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Vector3>(target, () => target.position, v => target.position = v, endValue, Lerp), duration);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Vector3>(target, () => target.position,
                v => target.position = new Vector3(v.x, target.position.y, target.position.z), new Vector3(endValue, 0, 0), Lerp), duration);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Vector3>(target, () => target.position,
                v => target.position = new Vector3(target.position.x, v.y, target.position.z), new Vector3(0, endValue, 0), Lerp), duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Vector3>(target, () => target.localScale, v => target.localScale = v, endValue, Lerp), duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        /// <summary>
        /// vibrato, randomness and snapping are ignored here: each frame jumps to a fresh random
        /// offset within strength. DOTween instead shapes the shake by vibrato and randomness.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true) =>
            TweenManager.Add(new Shaker { target = target, transform = target, strength = strength, fadeOut = fadeOut }, duration);

        /// Fades the alpha alone; the colour's other channels stay as they are.
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) =>
            TweenManager.Add(new ValueTweener<Color>(target, () => target.color,
                c => target.color = new Color(target.color.r, target.color.g, target.color.b, c.a), new Color(0, 0, 0, endValue),
                (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t)), duration);

        /// Stops the target's tweens without completing them; returns how many were stopped.
        public static int DOKill(this Component target, bool complete = false) => TweenManager.Kill(target);

        private static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    /// Holds the running tweens and moves them on each frame.
    internal sealed class TweenManager : MonoBehaviour
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenManager instance;

        internal static T Add<T>(T tween, float duration) where T : Tween
        {
            if (instance == null)
            {
                tweens.Clear();
                instance = new GameObject("[DOTween]").AddComponent<TweenManager>();
            }
            tween.duration = duration;
            tweens.Add(tween);
            return tween;
        }

        /// <summary>
        /// Removes the target's tweens without running OnComplete. DOKill's complete argument never
        /// reaches this method, so, unlike DOTween, DOKill(true) does not jump the tweens to their
        /// end first.
        /// </summary>
        internal static int Kill(UnityEngine.Object target) => tweens.RemoveAll(t => ReferenceEquals(t.target, target));

        private void Update()
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tweens.Contains(tween) || tween.createdFrame >= Time.frameCount)
                    continue;
                if (tween.target == null)
                    tweens.Remove(tween);
                else if (tween.Step(Time.deltaTime))
                {
                    tweens.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }
    }
}
