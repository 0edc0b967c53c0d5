using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AssetBundles
{
    /// <summary>
    /// Loads bundles by name from the streaming assets folder, keeps the loaded ones and drives the
    /// operations that wait on them; it makes its own object, kept through scene loads, on first use.
    /// </summary>
    public class AssetBundleManager : MonoBehaviour
    {
        public enum LogType
        {
            Info,
            Warning,
            Error
        }

        private static AssetBundleManager manager;

        private Dictionary<string, LoadedAssetBundle> loadedBundles = new Dictionary<string, LoadedAssetBundle>();
        private Dictionary<string, AssetBundleCreateRequest> loadingRequests = new Dictionary<string, AssetBundleCreateRequest>();
        private Dictionary<string, string> downloadingErrors = new Dictionary<string, string>();
        private List<AssetBundleLoadOperation> inProgressOperations = new List<AssetBundleLoadOperation>();

        public static AssetBundleManifest AssetBundleManifestObject { get; set; }

        private static AssetBundleManager Manager
        {
            get
            {
                if (manager == null)
                    Initialize();
                return manager;
            }
        }

        /// <summary>
        /// Makes the manager's object, kept through scene loads, so operations started later get
        /// updated.
        /// </summary>
        public static void Initialize()
        {
            if (manager != null)
                return;
            GameObject go = new GameObject("AssetBundleManager");
            DontDestroyOnLoad(go);
            manager = go.AddComponent<AssetBundleManager>();
        }

        public static string GetStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        public static void Log(LogType logType, string text)
        {
            if (logType == LogType.Error)
                Debug.LogError("[AssetBundleManager] " + text);
            else if (logType == LogType.Warning)
                Debug.LogWarning("[AssetBundleManager] " + text);
            else
                Debug.Log("[AssetBundleManager] " + text);
        }

        /// <summary>
        /// The loaded bundle, or null while it loads; error is set when its load failed.
        /// </summary>
        public static LoadedAssetBundle GetLoadedAssetBundle(string assetBundleName, out string error)
        {
            Manager.downloadingErrors.TryGetValue(assetBundleName, out error);
            LoadedAssetBundle bundle;
            Manager.loadedBundles.TryGetValue(assetBundleName, out bundle);
            return bundle;
        }

        public static List<string> GetLoadedAssetsBundles()
        {
            return Manager.loadedBundles.Keys.ToList();
        }

        public static bool IsAssetBundleDownloaded(string assetBundleName)
        {
            return Manager.loadedBundles.ContainsKey(assetBundleName);
        }

        /// <summary>
        /// Starts loading the bundle unless it is loaded or loading; a failed one is tried again.
        /// </summary>
        public static void LoadAssetBundle(string assetBundleName)
        {
            AssetBundleManager m = Manager;
            if (m.loadedBundles.ContainsKey(assetBundleName) || m.loadingRequests.ContainsKey(assetBundleName))
                return;

            m.downloadingErrors.Remove(assetBundleName);
            m.loadingRequests.Add(assetBundleName, AssetBundle.LoadFromFileAsync(GetStreamingAssetsPath() + "/" + assetBundleName));
        }

        /// <summary>
        /// Loads the bundle and waits for it; a failed load raises OnFinishFail and
        /// AssetLoadingManager.OnFinish.
        /// </summary>
        public static IEnumerator LoadAssetBundleCoroutine(AssetLoadingManager.Assets asset)
        {
            string assetBundleName = asset.GetString();
            LoadAssetBundle(assetBundleName);
            string error = null;
            while (GetLoadedAssetBundle(assetBundleName, out error) == null && error == null)
            {
                yield return null;
            }
            if (error != null)
            {
                Log(LogType.Error, error);
                ApplicationEvents.OnFinishFail.Call(ApplicationEvents.FinishFailReasons.AssetBundleLoadFail);
                if (AssetLoadingManager.OnFinish != null)
                {
                    AssetLoadingManager.OnFinish(false, ApplicationEvents.FinishFailReasons.AssetBundleLoadFail);
                }
            }
        }

        /// <summary>
        /// Loads every asset of type T of the bundle (game objects for component types).
        /// </summary>
        public static AssetBundleLoadAssetOperation LoadAssetsAsync<T>(string assetBundleName) where T : Object
        {
            LoadAssetBundle(assetBundleName);
            AssetBundleLoadAssetsOperationFull operation = new AssetBundleLoadAssetsOperationFull(assetBundleName, typeof(T));
            Manager.inProgressOperations.Add(operation);
            return operation;
        }

        public static AssetBundleLoadLevelOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive = false)
        {
            LoadAssetBundle(assetBundleName);
            AssetBundleLoadLevelOperation operation = new AssetBundleLoadLevelOperation(assetBundleName, levelName, isAdditive);
            Manager.inProgressOperations.Add(operation);
            return operation;
        }

        /// <summary>
        /// Unloads the bundle; assets already loaded from it stay.
        /// </summary>
        public static void UnloadAssetBundle(string assetBundleName)
        {
            LoadedAssetBundle bundle;
            if (Manager.loadedBundles.TryGetValue(assetBundleName, out bundle))
            {
                bundle.m_AssetBundle.Unload(false);
                Manager.loadedBundles.Remove(assetBundleName);
            }
            Manager.downloadingErrors.Remove(assetBundleName);
        }

        public static IEnumerator UnloadAllAssets()
        {
            return UnloadAllAssetsWithoutComics(null);
        }

        /// <summary>
        /// Unloads every loaded bundle but the comics one, one a frame.
        /// </summary>
        public static IEnumerator UnloadAllAssetsWithoutComics(string comicsAssetBundleName)
        {
            foreach (string assetBundleName in Manager.loadedBundles.Keys.ToList())
            {
                if (assetBundleName == comicsAssetBundleName)
                    continue;
                UnloadAssetBundle(assetBundleName);
                yield return null;
            }
        }

        void Update()
        {
            foreach (KeyValuePair<string, AssetBundleCreateRequest> pair in loadingRequests.ToList())
            {
                if (!pair.Value.isDone)
                    continue;

                loadingRequests.Remove(pair.Key);
                if (pair.Value.assetBundle == null)
                    downloadingErrors[pair.Key] = string.Format("Failed loading bundle {0}", pair.Key);
                else
                    loadedBundles[pair.Key] = new LoadedAssetBundle(pair.Value.assetBundle);
            }

            // An operation is dropped once its Update reports it needs no more updates.
            for (int i = 0; i < inProgressOperations.Count;)
            {
                if (!inProgressOperations[i].Update())
                    inProgressOperations.RemoveAt(i);
                else
                    i++;
            }
        }
    }
}
