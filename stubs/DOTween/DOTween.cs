// Stand-in for DOTween, written from the game's calls: tweens and sequences that move their
// target's value from where it is to the end value over time, advanced on the engine stand-in's
// frames by a hidden component. It is not DOTween and has only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        OutQuad, Linear
    }

    public class Tween
    {
        internal float duration;
        internal float elapsed;
        internal bool infinite;
        internal bool killed;
        internal bool complete;
        internal Object target;
        internal TweenCallback onComplete;

        /// <summary>
        /// Sets the value for a progress from 0 to 1 within one loop.
        /// </summary>
        internal virtual void Apply(float t)
        {
        }

        /// <summary>
        /// Advances the clock; a finite tween ends on its end value and runs OnComplete once,
        /// an endless one starts again from the beginning.
        /// </summary>
        internal void Advance(float dt)
        {
            elapsed += dt;
            while (infinite && duration > 0 && elapsed >= duration)
            {
                Apply(1);
                elapsed -= duration;
            }
            if (!infinite && elapsed >= duration)
            {
                Apply(1);
                complete = true;
                if (onComplete != null)
                {
                    onComplete();
                }
                return;
            }
            Apply(duration > 0 ? elapsed / duration : 1);
        }
    }

    public class Tweener : Tween
    {
        internal bool relative;
        internal Ease ease;
        private readonly Func<bool, Action<float>> begin;
        private Action<float> set;

        internal Tweener(Object target, float duration, Func<bool, Action<float>> begin)
        {
            this.target = target;
            this.duration = duration;
            this.begin = begin;
        }

        /// <summary>
        /// The start value is read when the tween first runs.
        /// </summary>
        internal override void Apply(float t)
        {
            if (set == null)
            {
                set = begin(relative);
            }
            set(ease == Ease.Linear ? t : t * (2 - t));
        }
    }

    public class Sequence : Tween
    {
        private readonly List<KeyValuePair<float, Tween>> parts = new List<KeyValuePair<float, Tween>>();

        /// <summary>
        /// Each part runs from its start time; parts not reached yet are left as they are.
        /// </summary>
        internal override void Apply(float t)
        {
            float now = t * duration;
            foreach (KeyValuePair<float, Tween> part in parts)
            {
                if (now >= part.Key)
                {
                    part.Value.Apply(part.Value.duration > 0 ? Math.Min(1, (now - part.Key) / part.Value.duration) : 1);
                }
            }
        }

        public Sequence Append(Tween t)
        {
            DOTween.Remove(t);
            parts.Add(new KeyValuePair<float, Tween>(duration, t));
            duration += t.duration;
            return this;
        }

        public Sequence PrependInterval(float interval)
        {
            for (int i = 0; i < parts.Count; i++)
            {
                parts[i] = new KeyValuePair<float, Tween>(parts[i].Key + interval, parts[i].Value);
            }
            duration += interval;
            return this;
        }
    }

    public static class DOTween
    {
        private static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Runner.tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            Runner.tweens.Remove(t);
        }

        internal static DOTweenComponent Runner
        {
            get
            {
                if (runner == null)
                {
                    runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
                }
                return runner;
            }
        }
    }

    /// <summary>
    /// The hidden component whose Update advances every running tween.
    /// </summary>
    public class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        private void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed || t.complete || (!ReferenceEquals(t.target, null) && t.target == null))
                {
                    tweens.Remove(t);
                    continue;
                }
                t.Advance(Time.deltaTime);
            }
        }
    }

    public static class TweenSettingsExtensions
    {
        /// <summary>
        /// -1 repeats forever.
        /// </summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.infinite = loops < 0;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tweener
        {
            t.relative = true;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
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

    public static class TweenExtensions
    {
        /// <summary>
        /// Stops the tween where it is; its OnComplete does not run.
        /// </summary>
        public static void Kill(this Tween t)
        {
            t.killed = true;
        }

        /// <summary>
        /// A coroutine that ends when the tween has completed or been killed.
        /// </summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return DOTween.Runner.StartCoroutine(Wait(t));
        }

        private static IEnumerator Wait(Tween t)
        {
            while (!t.complete && !t.killed)
            {
                yield return null;
            }
        }
    }

    public static class ShortcutExtensions
    {
        private static Tweener To(Object target, float duration, Func<bool, Action<float>> begin)
        {
            return DOTween.Add(new Tweener(target, duration, begin));
        }

        private static Tweener ToColor(Object target, Func<Color> get, Action<Color> set, Color end, float duration)
        {
            return To(target, duration, relative =>
            {
                Color from = get();
                return t => set(from + (end - from) * t);
            });
        }

        private static Tweener ToVector(Object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return To(target, duration, relative =>
            {
                Vector3 from = get();
                Vector3 to = relative ? from + end : end;
                return t => set(from + (to - from) * t);
            });
        }

        private static Color Alpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }

        public static Tweener DOFade(this Text target, float endValue, float duration)
        {
            return ToColor(target, () => target.color, c => target.color = c, Alpha(target.color, endValue), duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return ToColor(target, () => target.color, c => target.color = c, Alpha(target.color, endValue), duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return ToColor(target, () => target.color, c => target.color = c, Alpha(target.color, endValue), duration);
        }

        public static Tweener DOColor(this Image target, Color endValue, float duration)
        {
            return ToColor(target, () => target.color, c => target.color = c, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return ToVector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
        }

        /// <summary>
        /// Kills every running tween of the target.
        /// </summary>
        public static void DOKill(this Component target)
        {
            DOTween.Runner.tweens.FindAll(t => t.target == target).ForEach(t => t.Kill());
        }

        /// <summary>
        /// Shakes the scale around its start value with a fading strength and ends on it.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
        {
            return To(target, duration, relative =>
            {
                Vector3 from = target.localScale;
                return t => target.localScale = from + Vector3.one * (strength * (1 - t) * (float)Math.Sin(t * vibrato * Math.PI));
            });
        }
    }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
}
