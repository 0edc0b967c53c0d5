// Stand-in for UnityEngine.AssetBundleCreateRequest: a bundle opening that completes on the next frame.
using System;

namespace UnityEngine
{
    public class AssetBundleCreateRequest : AsyncOperation
    {
        Func<AssetBundle> open;
        AssetBundle bundle;

        internal AssetBundleCreateRequest(Func<AssetBundle> open) : base(1, null)
        {
            this.open = open;
            work = Open;
        }

        void Open()
        {
            if (open == null) return;
            bundle = open();
            open = null;
        }

        public AssetBundle assetBundle { get { Open(); return bundle; } }
    }
}
