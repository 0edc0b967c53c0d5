// Stand-in for MiriZa.Utils.Timer: runs an action after some seconds on the owner's coroutines.
using System;
using System.Collections;
using UnityEngine;

namespace MiriZa.Utils
{
    public static class Timer
    {
        /// <summary>Runs action after seconds of game time; stops with the owner's coroutines.</summary>
        public static Coroutine Schedule(MonoBehaviour owner, float seconds, Action action)
        {
            return owner.StartCoroutine(Run(seconds, action));
        }

        static IEnumerator Run(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }
    }
}
