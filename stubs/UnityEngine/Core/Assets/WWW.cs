// Stand-in for UnityEngine.WWW: only file URLs of registered bundles; the download is done at once.
using System;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        AssetBundle bundle;
        bool opened;

        public WWW(string url) { this.url = url; }

        public string url { get; }
        public bool isDone => true;
        public float progress => 1f;
        public string error => null;
        public override bool keepWaiting => false;

        public AssetBundle assetBundle
        {
            get
            {
                if (!opened)
                {
                    opened = true;
                    bundle = AssetBundle.LoadFromFile(url.StartsWith("file://") ? url.Substring(7) : url);
                }
                return bundle;
            }
        }

        public void Dispose() { }
    }
}
