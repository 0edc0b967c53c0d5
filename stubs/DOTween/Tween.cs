// Stand-in for DG.Tweening.Tween: the timing shared by tweeners and sequences (delay, loops, completion).
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool isPlaying = true;
        internal bool killed;
        float elapsedDelay;
        float elapsed;
        int completedLoops;

        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Sets the tween's values for a position inside one cycle.</summary>
        internal abstract void Apply(float position, int cycle);

        internal virtual void NewCycle()
        {
        }

        internal virtual bool TargetDestroyed()
        {
            return target is UnityEngine.Object o && o == null;
        }

        /// <summary>A nested tween: goes to a time since its start, loops included.</summary>
        internal void Goto(float time)
        {
            int cycle = duration > 0 ? (int)(time / duration) : 0;
            if (loops >= 0 && cycle >= loops)
            {
                cycle = loops - 1;
            }
            Apply(time - cycle * duration, cycle);
        }

        /// <summary>A root tween: advances by dt, loops, and completes at its end.</summary>
        internal void Step(float dt)
        {
            if (!isPlaying)
            {
                return;
            }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay)
                {
                    return;
                }
                dt = elapsedDelay - delay;
            }
            elapsed += dt;
            while (!killed)
            {
                int cycle = duration > 0 ? (int)(elapsed / duration) : (loops < 0 ? completedLoops : int.MaxValue);
                if (loops >= 0 && cycle >= loops)
                {
                    Complete();
                    return;
                }
                if (cycle == completedLoops)
                {
                    Apply(elapsed - cycle * duration, cycle);
                    return;
                }
                Apply(duration, completedLoops);
                completedLoops++;
                NewCycle();
            }
        }

        /// <summary>Jumps to the end, calls OnComplete and ends the tween.</summary>
        internal void Complete()
        {
            // Unlike DOTween, whose Complete has no effect on an infinitely looping tween, this
            // one also ends such a tween at its current cycle's end and calls OnComplete.
            Apply(duration, loops < 0 ? completedLoops : loops - 1);
            killed = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InBounce:
                    return 1 - OutBounce(1 - t);
                case Ease.OutBounce:
                    return OutBounce(t);
                case Ease.InOutCubic:
                    return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
                default:
                    return t * (2 - t);
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1 / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2 / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
