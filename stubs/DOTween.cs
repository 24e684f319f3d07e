// Stand-in for DOTween (DG.Tweening), the tween plug-in: only the calls the game makes. Tweens
// really run over game time on the engine loop (Engine.Frame) and call their completions.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal UnityEngine.Object target;
        internal Action begin;
        internal Action<float> apply;
        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal bool started;
        TweenCallback onComplete;

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener SetDelay(float seconds) { delay = seconds; return this; }
        public Tweener SetLoops(int count) { loops = count; return this; }
        public Tweener Play() => this;

        /// <summary>Moves the tween on; true once it has ended.</summary>
        internal bool Step(float dt)
        {
            if (!target) return true;
            if (delay > 0) { delay -= dt; if (delay > 0) return false; dt = -delay; }
            if (!started) { started = true; begin?.Invoke(); }
            elapsed += dt;
            // Progress here is linear in time; DOTween's default ease is OutQuad, so the values in
            // between differ from the plug-in's even though the end values match.
            apply(duration <= 0 ? 1 : Math.Min(elapsed / duration, 1));
            if (elapsed < duration) return false;
            if (loops < 0 || --loops > 0) { elapsed = 0; return false; }
            onComplete?.Invoke();
            return true;
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tweener> running = new List<Tweener>();

        internal static Tweener To(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            var t = new Tweener { target = target, duration = duration, begin = begin, apply = apply };
            running.Add(t);
            return t;
        }

        internal static void Update(float dt)
        {
            foreach (var t in running.ToList())
                if (running.Contains(t) && t.Step(dt)) running.Remove(t);
        }

        internal static void Kill(UnityEngine.Object target) => running.RemoveAll(t => ReferenceEquals(t.target, target));
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform t, Vector3 end, float duration)
        {
            Vector3 from = t.localScale;
            return DOTween.To(t, duration, () => from = t.localScale, k => t.localScale = Vector3.Lerp(from, end, k));
        }

        public static Tweener DOScale(this Transform t, float end, float duration) => t.DOScale(Vector3.one * end, duration);

        public static Tweener DOFade(this Graphic g, float end, float duration)
        {
            float from = g.color.a;
            return DOTween.To(g, duration, () => from = g.color.a, k => g.color = new Color(g.color.r, g.color.g, g.color.b, from + (end - from) * k));
        }

        public static void DOKill(this Component t) => DOTween.Kill(t);
    }

    /// <summary>The tween component set up in the editor: one tween of its kind, restarted by the code.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public DOTweenAnimationType animationType;
        public float duration = 1;
        public Vector3 endValueV3;
        public UnityEvent onComplete = new UnityEvent();
        Vector3 origin;
        bool hasOrigin;
        Tweener tween;

        public void DORestart(bool fromHere = false)
        {
            if (tween != null) DOTween.running.Remove(tween);
            if (!hasOrigin || fromHere) { hasOrigin = true; origin = animationType == DOTweenAnimationType.Scale ? transform.localScale : transform.localPosition; }
            Vector3 from = origin;
            tween = DOTween.To(this, duration, null, k =>
            {
                if (animationType == DOTweenAnimationType.LocalMove) transform.localPosition = Vector3.Lerp(from, endValueV3, k);
                else if (animationType == DOTweenAnimationType.Scale) transform.localScale = Vector3.Lerp(from, endValueV3, k);
            }).OnComplete(() => onComplete.Invoke());
        }

        public void DOPlay()
        {
            if (tween == null) DORestart();
        }
    }
}

namespace DG.Tweening.Core
{
    public enum DOTweenAnimationType { None, LocalMove, Scale }
}
