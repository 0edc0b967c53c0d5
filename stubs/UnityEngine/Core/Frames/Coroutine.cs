// Stand-in for UnityEngine.Coroutine: a running coroutine that others can wait on.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal Coroutines.Wait wait;
        internal object waitOn;
        internal float until;
        internal int frame;

        internal Coroutine() { }
    }
}
