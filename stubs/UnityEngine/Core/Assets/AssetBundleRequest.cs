// Stand-in for UnityEngine.AssetBundleRequest: assets loaded from a bundle, done on the next frame.
using System.Linq;

namespace UnityEngine
{
    public class AssetBundleRequest : AsyncOperation
    {
        readonly Object[] found;

        internal AssetBundleRequest(Object[] found) : base(1, null) { this.found = found; }

        public Object asset => found.FirstOrDefault();
        public Object[] allAssets => found;
    }
}
