// Stand-in for DOTween (DG.Tweening): a plain stand-in; tweens run on PlayerLoop.TweenUpdate with scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Only three ease types exist here, where DOTween defines many more. Step treats any ease
    /// other than Linear and InOutQuad as OutQuad.
    /// </summary>
    public enum Ease { Linear, InOutQuad, OutQuad }

    public delegate void TweenCallback();

    /// A running tween: captures its start on the first update, then eases from 0 to 1 over its duration.
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        readonly UnityEngine.Object target;
        readonly float duration;
        readonly Action start;
        readonly Action<float, float> apply;
        float elapsed;
        bool started;

        internal Tween(UnityEngine.Object target, float duration, Action start, Action<float, float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.start = start;
            this.apply = apply;
            running.Add(this);
            PlayerLoop.TweenUpdate -= UpdateAll;
            PlayerLoop.TweenUpdate += UpdateAll;
        }

        static void UpdateAll(float dt)
        {
            foreach (Tween t in running.ToArray())
            {
                t.Step(dt);
            }
        }

        void Step(float dt)
        {
            if (target == null)
            {
                running.Remove(this);
                return;
            }
            if (!started)
            {
                started = true;
                start();
            }
            elapsed += dt;
            float r = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
            float e = ease == Ease.Linear ? r : ease == Ease.InOutQuad ? (r < 0.5f ? 2f * r * r : 1f - 2f * (1f - r) * (1f - r)) : r * (2f - r);
            apply(e, r);
            if (r < 1f) return;
            running.Remove(this);
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action start, Action<float, float> apply) : base(target, duration, start, apply) { }
    }

    public class Sequence : Tween
    {
        internal Sequence(UnityEngine.Object target, float duration, Action start, Action<float, float> apply) : base(target, duration, start, apply) { }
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
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.position, (e, r) => target.position = Vector3.Lerp(from, endValue, e));
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            Vector3 from = default(Vector3);
            return new Tweener(target, duration, () => from = target.localScale,
                (e, r) => target.localScale = Vector3.Lerp(from, new Vector3(endValue, endValue, endValue), e));
        }
    }

    public static class DOTweenModuleUI
    {
        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.x,
                (e, r) => target.anchoredPosition = new Vector2(from + (endValue - from) * e, target.anchoredPosition.y));
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(target, duration, () => from = target.anchoredPosition.y,
                (e, r) => target.anchoredPosition = new Vector2(target.anchoredPosition.x, from + (endValue - from) * e));
        }

        /// Moves to endValue along numJumps arcs of height jumpPower.
        public static Sequence DOJumpAnchorPos(this RectTransform target, Vector2 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector2 from = default(Vector2);
            return new Sequence(target, duration, () => from = target.anchoredPosition, (e, r) =>
            {
                float p = r * numJumps - (float)Math.Floor(r * numJumps);
                target.anchoredPosition = new Vector2(from.x + (endValue.x - from.x) * e,
                    from.y + (endValue.y - from.y) * e + jumpPower * 4f * p * (1f - p));
            });
        }
    }
}
