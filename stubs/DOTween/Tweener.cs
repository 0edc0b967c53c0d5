// Stand-in for DG.Tweening.Tweener: moves one property from its value at start to the end value.
using System;

namespace DG.Tweening
{
    public sealed class Tweener : Tween
    {
        readonly Func<Action<float>> startup;
        Action<float> setter;

        /// <summary>startup reads the start value when the tween starts and returns the setter of an eased fraction.</summary>
        internal Tweener(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
        }

        internal override void Apply(float position, int cycle)
        {
            if (setter == null)
            {
                setter = startup();
            }
            if (loopType == LoopType.Yoyo && cycle % 2 == 1)
            {
                position = duration - position;
            }
            setter(Evaluate(ease, duration > 0 ? position / duration : 1));
        }
    }
}
