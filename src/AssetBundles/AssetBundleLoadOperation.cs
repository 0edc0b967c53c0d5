/*
 * Wraps asynchronous asset-bundle loads as objects that a coroutine can yield on and that a caller
 * can poll through Update and IsDone. The simulated variant holds an object that is ready at once.
 * The full variant waits for AssetBundleManager to report its bundle as loaded, then starts an
 * asynchronous load of every asset of the requested type, and PrepareList turns those assets into
 * a typed list over several frames. The manifest variant publishes its loaded AssetBundleManifest
 * to AssetBundleManager. AssetLoadOperation<T> is a separate coroutine-driven loader that fetches
 * one named asset from a bundle and reports failure through ApplicationEvents.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


namespace AssetBundles
{
    /// <summary>
    /// AssetBundleLoadOperation implement IEnumerator interface and use as a encapsulation of an asynchronous operation.
    /// </summary>
    public abstract class AssetBundleLoadOperation : IEnumerator
    {
        /// <summary>
        /// Always null, so a coroutine that yields this object gets no value from it and only uses
        /// MoveNext to decide when to resume.
        /// </summary>
        public object Current
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// True while the operation is unfinished, so Unity's coroutine runner keeps waiting one
        /// frame at a time until IsDone returns true.
        /// </summary>
        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }

        abstract public bool Update();

        abstract public bool IsDone();
    }

    /// <summary>
    /// Base class for all asset operations. Can't be instantiated.
    /// </summary>
    public abstract class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
    {
        public abstract T GetAsset<T>() where T : UnityEngine.Object;

        /// <summary>
        /// The base version returns null; only an operation that builds a typed list overrides it.
        /// </summary>
        public virtual List<T> GetList <T> () where T : UnityEngine.Object
        {
            return null;
        }
    }

    /// <summary>
    /// Operation class for simulated assebundle mode.
    /// </summary>
    public class AssetBundleLoadAssetOperationSimulation : AssetBundleLoadAssetOperation
    {
        UnityEngine.Object m_SimulatedObject;
        
        public AssetBundleLoadAssetOperationSimulation (UnityEngine.Object simulatedObject)
        {
            m_SimulatedObject = simulatedObject;
        }

        public override T GetAsset<T>()
        {
            // The `as` cast gives null when the held object is not a T, rather than throwing.
            return m_SimulatedObject as T;
        }

        public override bool Update()
        {
            return false;
        }

        public override bool IsDone()
        {
            // The object was supplied to the constructor, so there is never anything to wait for.
            return true;
        }
    }

    /// <summary>
    /// Operation class for fullbuild assebundle mode or client mode.
    /// </summary>
    public class AssetBundleLoadAssetsOperationFull : AssetBundleLoadAssetOperation
    {
        protected string m_AssetBundleName;
        protected string m_AssetName;
        protected string m_DownloadingError;
        protected System.Type m_Type;
        protected AssetBundleRequest m_Request = null;
        private System.Collections.IEnumerable preparedList = null;

        public AssetBundleLoadAssetsOperationFull(string bundleName, System.Type type)
        {
            m_AssetBundleName = bundleName;
            m_Type = type;
        }

        public override T GetAsset<T>()
        {
            // Null until the async request exists and reports isDone; before that, callers get
            // nothing back.
            if ((m_Request != null) && m_Request.isDone)
            {
                return m_Request.asset as T;
            }
            return null;
        }

        /// <summary>
        /// Coroutine that copies m_Request.allAssets into a List&lt;T&gt;, so it needs a finished
        /// request from Update. The list is assigned before the first item, so GetList returns a
        /// partial list while this runs.
        /// </summary>
        public System.Collections.IEnumerator PrepareList <T> () where T : UnityEngine.Object
        {
            preparedList = new List<T>();
            // For MonoBehaviour-derived T the request loaded GameObjects, so each one is searched
            // for a T component, and GameObjects without one are left out of the list.
            if (typeof(MonoBehaviour).IsAssignableFrom(typeof(T)))
            {
                T casted = null;
                foreach (GameObject obj in m_Request.allAssets)
                {
                    casted = obj.GetComponent<T>();
                    if (casted != null)
                    {
                        ((List<T>) preparedList).Add(casted);
                    }
                    // One frame per asset: 40 assets take 40 frames, which spreads the work at the
                    // cost of latency.
                    yield return null;
                }
            }
            else
            {
                foreach (UnityEngine.Object obj in m_Request.allAssets)
                {
                    ((List<T>) preparedList).Add(obj as T);
                    yield return null;
                }
            }
        }

        public override List<T> GetList<T>()
        {
            // Null before PrepareList has run or when T differs from the type PrepareList was
            // called with, because the `as` cast then fails.
            return preparedList as List<T>;
        }

        public override bool Update()
        {
            // A request has already been issued; all that is left is waiting for it, which IsDone
            // checks.
            if (m_Request != null)
                return false;

            // The error output is stored in the field, so IsDone can see a failure that happened
            // while the bundle or its dependencies were downloading.
            LoadedAssetBundle bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
            // Once the bundle is loaded, every asset of m_Type is requested in one call.
            // Components are not standalone assets, so for MonoBehaviour-derived types GameObjects
            // are requested instead and PrepareList extracts the components later.
            if (bundle != null)
            {
                // Load asset from assetBundle.
                m_Request = bundle.m_AssetBundle.LoadAllAssetsAsync(typeof(MonoBehaviour).IsAssignableFrom(m_Type) ? typeof(GameObject) : m_Type);
                return false;
            }
            else
            {
                // True signals the bundle is not ready yet and Update must be called again.
                return true;
            }
        }

        public override bool IsDone()
        {
            // Return if meeting downloading error.
            // m_DownloadingError might come from the dependency downloading.
            if (m_Request == null && m_DownloadingError != null)
            {
                // This only applies when no request was ever issued; an error is logged on every
                // call that sees it.
                Debug.LogError(m_DownloadingError);
                return true;
            }

            // With no request and no error the operation is still waiting for its bundle.
            return m_Request != null && m_Request.isDone;
        }
    }


    /// <summary>
    /// Loads the bundle's AssetBundleManifest and hands it to AssetBundleManager once the request
    /// completes.
    /// </summary>
    public class AssetBundleLoadManifestOperation : AssetBundleLoadAssetOperationFull
    {
        public AssetBundleLoadManifestOperation(string bundleName, string assetName, System.Type type)
            : base (bundleName, assetName, type)
        {

        }

        public override bool Update()
        {
            base.Update();

            // The manifest is published only after the request finishes. Until then true is
            // returned so the caller keeps updating this operation.
            if ((m_Request != null) && m_Request.isDone)
            {
                AssetBundleManager.AssetBundleManifestObject = GetAsset<AssetBundleManifest>();
                return false;
            }
            else
                return true;
        }
    }


    /// <summary>
    /// Loads a single asset named `name` of type T from bundle `bundle`. A caller runs
    /// LoadResourceFromBundle as a coroutine, then reads currentObject once IsDone is true.
    /// </summary>
    public class AssetLoadOperation<T> where T : UnityEngine.Object
    {
        bool done;
        public UnityEngine.Object current;

        private string bundle;
        private string name;

        public AssetLoadOperation(string bundle, string name)
        {
            this.bundle = bundle;
            this.name = name;
        }

        public T currentObject
        {
            get { return current as T; }
        }

        /// <summary>
        /// Asks AssetBundleManager to load the bundle and polls it once per frame. It then loads
        /// the named asset synchronously and marks the operation done, whether or not that
        /// succeeded.
        /// </summary>
        public IEnumerator LoadResourceFromBundle()
        {
            done = false;
            string m_DownloadingError = null;
            AssetBundleManager.LoadAssetBundle(bundle);
            LoadedAssetBundle assetBundle = null;
            // Stops as soon as the bundle appears or a non-empty error is reported. An empty error
            // string counts as no error.
            while (assetBundle == null && string.IsNullOrEmpty(m_DownloadingError))
            {
                assetBundle = AssetBundleManager.GetLoadedAssetBundle(bundle, out m_DownloadingError);
                yield return null;
            }

            if (!string.IsNullOrEmpty(m_DownloadingError))
            {
                AssetBundleManager.Log(AssetBundleManager.LogType.Error, string.Format("AssetBundle load error. Bundle {0}. Asset {1}. Error {2}", bundle, name, m_DownloadingError));
                // A download error raises the application-wide failure event with the
                // AssetBundleLoadFail reason as well as logging it.
                ApplicationEvents.OnFinishFail.Call(ApplicationEvents.FinishFailReasons.AssetBundleLoadFail);
            }
            else if(assetBundle == null)
            {
                AssetBundleManager.Log(AssetBundleManager.LogType.Error, string.Format("AssetBundle null. Bundle {0}. Asset {1}.", bundle, name));
                ApplicationEvents.OnFinishFail.Call(ApplicationEvents.FinishFailReasons.AssetBundleLoadFail);
            }
            // After a failure current stays null, but done is still set below, so anything waiting
            // on this operation resumes and must check currentObject for null.
            if (assetBundle != null)
                current = assetBundle.m_AssetBundle.LoadAsset<T>(name);
            done = true;
        }

        public bool IsDone()
        {
            return done;
        }

        public bool MoveNext()
        {
            return !IsDone();
        }

        public void Reset()
        {
        }
    }
}
