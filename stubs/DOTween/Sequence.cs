// Stand-in for DG.Tweening.Sequence: tweens and intervals played one after another.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        readonly List<float> offsets = new List<float>();
        readonly HashSet<Tween> doneThisCycle = new HashSet<Tween>();

        internal void Add(Tween tween)
        {
            TweenManager.Remove(tween);
            children.Add(tween);
            offsets.Add(duration);
            duration += tween.FullDuration;
        }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal override bool TargetDestroyed()
        {
            return children.Exists(c => c.TargetDestroyed());
        }

        /// <summary>
        /// Its ease and Yoyo loop type go unused: children get raw time and every cycle runs
        /// forward, unlike DOTween, which eases the timeline and reverses Yoyo cycles.
        /// </summary>
        internal override void Apply(float position, int cycle)
        {
            bool end = position >= duration;
            for (int i = 0; i < children.Count; i++)
            {
                Tween child = children[i];
                float local = position - offsets[i];
                if (local < 0)
                {
                    break;
                }
                if (doneThisCycle.Contains(child))
                {
                    continue;
                }
                if (!end && local < child.FullDuration)
                {
                    child.Goto(local);
                    continue;
                }
                child.Goto(child.FullDuration);
                doneThisCycle.Add(child);
                if (child.onComplete != null)
                {
                    child.onComplete();
                }
            }
        }

        internal override void NewCycle()
        {
            doneThisCycle.Clear();
        }
    }
}
