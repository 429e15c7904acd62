// Stand-in for DOTween (DG.Tweening): colour tweens and sequences with a delay, linear easing and
// restarting loops, run in the engine's frames.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear
    }

    public enum LoopType
    {
        Restart
    }

    // Takes its start value when it first runs, as DOTween does.
    public class Tween
    {
        internal float duration;
        internal Image target;
        internal Color end, start;
        bool begun;

        public Tween SetEase(Ease ease) => this;

        internal void Apply(float progress)
        {
            if (!begun)
            {
                begun = true;
                start = target.color;
            }
            target.color = Color.Lerp(start, end, Math.Min(1, progress));
        }
    }

    public class Sequence
    {
        readonly List<(float at, Tween tween)> tweens = new List<(float, Tween)>();
        int loops = 1;
        float delay, elapsed;

        public Sequence Insert(float atPosition, Tween t)
        {
            tweens.Add((atPosition, t));
            return this;
        }

        public Sequence SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        public Sequence SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public Sequence Play() => this;

        // False once it has finished.
        internal bool Update(float deltaTime)
        {
            elapsed += deltaTime;
            float t = elapsed - delay;
            float length = tweens.Max(p => p.at + p.tween.duration);
            if (t < 0)
            {
                return true;
            }
            bool done = t >= length * loops;
            float local = done ? length : t % length;
            foreach ((float at, Tween tween) in tweens.Where(p => p.at <= local))
            {
                tween.Apply((local - at) / tween.duration);
            }
            return !done;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            Sequence s = new Sequence();
            Engine.sequences.Add(s);
            return s;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOColor(this Image target, Color endValue, float duration) => new Tween { target = target, end = endValue, duration = duration };
    }
}
