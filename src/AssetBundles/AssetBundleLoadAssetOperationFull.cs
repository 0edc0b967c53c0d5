using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Operation class for fullbuild assebundle mode or client mode: loads one named asset of a
    /// type from a bundle once the bundle is loaded.
    /// </summary>
    public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected string m_AssetName;
        protected string m_DownloadingError;
        protected System.Type m_Type;
        protected AssetBundleRequest m_Request = null;

        public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
        {
            m_AssetBundleName = bundleName;
            m_AssetName = assetName;
            m_Type = type;
        }

        public override T GetAsset<T>()
        {
            // Returns null until the asynchronous request has finished.
            if ((m_Request != null) && m_Request.isDone)
            {
                return m_Request.asset as T;
            }
            return null;
        }

        public override bool Update()
        {
            if (m_Request != null)
                return false;

            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                m_Request = bundle.m_AssetBundle.LoadAssetAsync(m_AssetName, m_Type);
                return false;
            }
            // The bundle is not loaded yet, so polling continues.
            return true;
        }

        public override bool IsDone()
        {
            // m_DownloadingError is set when the bundle failed to load.
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }

            return m_Request != null && m_Request.isDone;
        }
    }
}
