/*
 * Loads a scene once AssetBundleManager holds its bundle. The manager calls Update each frame and
 * drops the operation once it returns false; the first call that finds the bundle starts the scene
 * load, and IsDone reports that load finished or the bundle's load error.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace AssetBundles
{
    /// <summary>
    /// Loads a scene of a bundle, single or additive, once the bundle is loaded; progress is the
    /// scene load's.
    /// </summary>
    public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
    {
        protected string m_AssetBundleName;
        protected string m_LevelName;
        protected bool m_IsAdditive;
        protected string m_DownloadingError;
        protected AsyncOperation m_Request;

        public AssetBundleLoadLevelOperation(string assetbundleName, string levelName, bool isAdditive)
        {
            m_AssetBundleName = assetbundleName;
            m_LevelName = levelName;
            m_IsAdditive = isAdditive;
        }

        public float progress
        {
            // Stays 0 until the bundle is loaded and the scene load has started.
            get { return m_Request != null ? m_Request.progress : 0f; }
        }

        public override bool Update()
        {
            // The scene load is already running, so the manager may stop updating this operation.
            if (m_Request != null)
                return false;

            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            if (bundle != null)
            {
                // Additive adds the scene to those already open; Single replaces them.
                m_Request = SceneManager.LoadSceneAsync(m_LevelName, m_IsAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
                return false;
            }
            return true;
        }

        public override bool IsDone()
        {
            // A bundle error before any scene load counts as done, so waiters stop waiting.
            if (m_Request == null && m_DownloadingError != null)
            {
                Debug.LogError(m_DownloadingError);
                return true;
            }

            return m_Request != null && m_Request.isDone;
        }
    }
}
