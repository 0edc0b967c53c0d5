using System;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using UnityEngine;

/// <summary>
/// The game's bundles by name (Assets, named by TransformExtensions.GetString) and a queue that
/// loads single assets from them one after another, answering each caller with the asset.
/// </summary>
public class AssetLoadingManager : MonoBehaviour
{
    public enum Assets
    {
        NONE,
        DOGS,
        AUDIO,
        COMICS,
        MAIN,
        BEGIN,
        LOCATIONS_COMMON,
        LOCATION0,
        LOCATION1
    }

    /// <summary>
    /// A named asset (a scene for backgrounds) in one of the game's bundles.
    /// </summary>
    [Serializable]
    public class AssetBundleAssetEntry
    {
        public Assets assetbundle;
        public string assetName;
    }

    /// <summary>
    /// Told whether the bundles loaded; a failed load reports AssetBundleLoadFail.
    /// </summary>
    public static Action<bool, ApplicationEvents.FinishFailReasons> OnFinish;

    /// <summary>
    /// Set once a location's assets are loaded.
    /// </summary>
    public static bool firstLoadOfLevel;

    private static Queue<IEnumerator> operations = new Queue<IEnumerator>();
    /// <summary>
    /// The instance running the queue; null while the queue is idle or its runner is gone.
    /// </summary>
    private static AssetLoadingManager runner;

    public AssetLoadingManager()
    {
        Singleton<AssetLoadingManager>.Instance = this;
    }

    /// <summary>
    /// The bundles come with the game, so getting them ready is starting the bundle manager.
    /// </summary>
    public IEnumerator LoadBundles()
    {
        AssetBundleManager.Initialize();
        yield return null;
        if (OnFinish != null)
        {
            OnFinish(true, default(ApplicationEvents.FinishFailReasons));
        }
    }

    /// <summary>
    /// Queues the load of asset name from bundle; callback gets it when it is loaded. A failed load
    /// reports to OnFinish and does not call back.
    /// </summary>
    public static void EnqueueOpertion<T>(string bundle, string name, Action<T> callback) where T : UnityEngine.Object
    {
        operations.Enqueue(LoadOperation(bundle, name, callback));
        if (runner == null)
        {
            runner = Singleton<AssetLoadingManager>.Instance;
            runner.StartCoroutine(RunQueue());
        }
    }

    private static IEnumerator RunQueue()
    {
        while (operations.Count > 0)
        {
            yield return operations.Dequeue();
        }
        runner = null;
    }

    private static IEnumerator LoadOperation<T>(string bundle, string name, Action<T> callback) where T : UnityEngine.Object
    {
        AssetLoadOperation<T> operation = new AssetLoadOperation<T>(bundle, name);
        yield return operation.LoadResourceFromBundle();
        if (operation.currentObject == null)
        {
            AssetBundleManager.Log(AssetBundleManager.LogType.Error, string.Format("No asset {0} in bundle {1}", name, bundle));
            if (OnFinish != null)
            {
                OnFinish(false, ApplicationEvents.FinishFailReasons.AssetBundleLoadFail);
            }
            yield break;
        }
        callback(operation.currentObject);
    }
}
