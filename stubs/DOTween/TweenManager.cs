// Stand-in for DOTween's tween manager: steps the playing tweens once a frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> tweens = new List<Tween>();

        static TweenManager()
        {
            EngineHost.TweenUpdate += Update;
            EngineHost.OnReset += tweens.Clear;
        }

        public static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static void Remove(Tween tween)
        {
            tweens.Remove(tween);
        }

        public static Tweener To(object target, float duration, Func<Action<float>> startup)
        {
            return Add(new Tweener(target, duration, startup));
        }

        /// <summary>Ends the tweens whose own target is target, completing them first if asked; a tween nested in a sequence is not reached.</summary>
        public static void Kill(object target, bool complete)
        {
            List<Tween> found = tweens.FindAll(t => !t.killed && ReferenceEquals(t.target, target));
            foreach (Tween t in found)
            {
                if (complete)
                {
                    t.Complete();
                }
                t.killed = true;
                tweens.Remove(t);
            }
        }

        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed)
                {
                    continue;
                }
                if (t.TargetDestroyed())
                {
                    t.killed = true;
                    continue;
                }
                t.Step(dt);
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
