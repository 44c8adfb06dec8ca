// Stand-in for DOTween (DG.Tweening): DOTweenAnimation components that play and rewind, and
// Transform.DOMoveY tweens that really move the transform over their duration, advanced each frame
// by a hidden persistent updater object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Unset, Linear, OutQuad, OutBack }

    public class Tweener
    {
        internal Transform target;
        internal float from, to, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal bool done;

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        internal void Apply()
        {
            float t = duration <= 0 ? 1 : Math.Min(1f, elapsed / duration);
            float k = ease == Ease.Linear ? t
                : ease == Ease.OutBack ? 1 + 2.70158f * (float)Math.Pow(t - 1, 3) + 1.70158f * (float)Math.Pow(t - 1, 2)
                : 1 - (1 - t) * (1 - t);
            Vector3 p = target.position;
            target.position = new Vector3(p.x, from + (to - from) * k, p.z);
            if (t >= 1) done = true;
        }
    }

    /// <summary>A tween set up in the inspector; its playing state is public.</summary>
    public class DOTweenAnimation : MonoBehaviour
    {
        public bool isPlaying;
        public void DOPlay() { isPlaying = true; }
        public void DORewind() { isPlaying = false; }
    }

    public static class ShortcutExtensions
    {
        static List<Tweener> tweens;
        static GameObject updater;

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            if (updater == null)
            {
                tweens = new List<Tweener>();
                updater = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(updater);
                updater.AddComponent<TweenUpdater>();
            }
            var tween = new Tweener { target = target, from = target.position.y, to = endValue, duration = duration };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Sends the target's tweens back to their start and stops them, and rewinds the
        /// DOTweenAnimations on its object.</summary>
        public static int DORewind(this Component target, bool includeDelay = true)
        {
            int n = 0;
            foreach (Tweener t in tweens ?? new List<Tweener>())
                if (t.target == target.transform && !t.done) { t.elapsed = 0; t.Apply(); t.done = true; n++; }
            foreach (Component c in target.gameObject.GetComponents())
                if (c is DOTweenAnimation a) { a.DORewind(); n++; }
            return n;
        }

        internal static void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.done || t.target == null) { tweens.Remove(t); continue; }
                t.elapsed += Time.deltaTime;
                t.Apply();
            }
        }
    }

    class TweenUpdater : MonoBehaviour
    {
        void Update() { ShortcutExtensions.Update(); }
    }
}
