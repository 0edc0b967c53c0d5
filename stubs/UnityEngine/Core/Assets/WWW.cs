// Stand-in for UnityEngine.WWW: only file URLs of registered bundles; the download is done at once.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        public override bool keepWaiting => false;

        public void Dispose() { }
    }
}
