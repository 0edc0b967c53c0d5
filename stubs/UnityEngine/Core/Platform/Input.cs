// Stand-in for UnityEngine.Input: touches and keys the host set for the current frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static Touch[] current = new Touch[0], next = new Touch[0];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();

        /// <summary>
        /// Setting this to false leaves touches unchanged in this stub, unlike Unity, which then
        /// reports only one touch.
        /// </summary>
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        internal static void Set(Touch[] t) => next = t ?? new Touch[0];
        internal static void Press(KeyCode key) => nextKeys.Add(key);

        internal static void NextFrame()
        {
            current = next;
            next = new Touch[0];
            keys.Clear();
            keys.UnionWith(nextKeys);
            nextKeys.Clear();
        }

        internal static void Reset()
        {
            current = new Touch[0]; next = new Touch[0];
            keys.Clear(); nextKeys.Clear();
        }
    }
}
