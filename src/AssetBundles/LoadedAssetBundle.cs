using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// A bundle that AssetBundleManager has loaded.
    /// </summary>
    public class LoadedAssetBundle
    {
        public AssetBundle m_AssetBundle;

        public LoadedAssetBundle(AssetBundle assetBundle)
        {
            m_AssetBundle = assetBundle;
        }
    }
}
