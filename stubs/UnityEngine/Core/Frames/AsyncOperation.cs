// Stand-in for UnityEngine.AsyncOperation: work that completes over the following frames.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly int frames;
        int framesLeft;
        internal Action work;

        internal AsyncOperation(int frames, Action work)
        {
            this.frames = framesLeft = frames;
            this.work = work;
            Engine.operations.Add(this);
        }

        internal AsyncOperation() { isDone = true; progress = 1f; }

        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal void Tick()
        {
            if (framesLeft > 0)
            {
                framesLeft--;
                progress = 0.9f * (frames - framesLeft) / frames;
                return;
            }
            Engine.operations.Remove(this);
            try { work?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            work = null;
            progress = 1f;
            isDone = true;
        }
    }
}
