/*
 * Runs the loading screen and two loading sequences. LoadingCoroutine, started by StartLoading,
 * loads the base bundles and the _Begin scene, initialises the database and dogs, fades out and
 * opens the main menu. DisplayLoadingScreen, started from Start when FIRSTLOAD is false, shows a
 * random advice, asks LevelController for the next location and waits for levelLoaded. It then
 * loads the Main scene, waits for the background and map, starts saving, purchases and sounds, and
 * hides the screen. SetProgressValue turns a 0 to 100 value into the bar width.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using SmartLocalization.Editor;
using SceneManager = UnityEngine.SceneManagement.SceneManager;
using Extensions;
using AssetBundles;
using UnityEngine.UI;
using DiggyDog.Gates;

public class LoadingScreen : MonoBehaviour {

    /// <summary>
    /// Assigned in the constructor; LevelController sets levelLoaded through it.
    /// </summary>
    public static LoadingScreen instance;
    public GameObject loadingBG;
    public Text progressText;
    public Camera camera;
    public static bool ToTutorial;

    float loadProgress;
    public Image loaderProgress;
    public Text loaderProgressText;

    public Image progressBar;

    public static event System.Action OnStartChangeScene;
    public static System.Action OnLevelLoad;

    /// <summary>
    /// When false, Start begins DisplayLoadingScreen at once. When true, the screen starts hidden
    /// and waits for StartLoading.
    /// </summary>
    public static bool FIRSTLOAD;

    public SpriteRenderer bird;

    public LoadingScreen() {
        instance = this;
    }
    /// <summary>
    /// Resets progress and map state and registers OnFinish with AssetLoadingManager; OnDestroy
    /// removes that registration.
    /// </summary>
    public void Start() {
        StopAllCoroutines();
        loadProgress = 0;
        loadedMap = false;
        AssetLoadingManager.OnFinish = OnFinish;
        camera.gameObject.SetActive(true);
        gameObject.SetActive(true);

        if (!FIRSTLOAD) {
            LoadMainLevel();
            canvasGroup.alpha = 1f;
            bird.color = Color.white;
            bird.gameObject.SetActive(true);
        } else {
            canvasGroup.alpha = 0f;
            bird.gameObject.SetActive(false);
        }
    }

    void OnDestroy() {
        AssetLoadingManager.OnFinish = null;
    }

    bool assetsLoaded;

    /// <summary>
    /// A failed bundle load stops every coroutine running on this component, which leaves the
    /// screen at its current state.
    /// </summary>
    void OnFinish(bool success, ApplicationEvents.FinishFailReasons reason) {
        if (!success) {
            StopAllCoroutines();
            return;
        }
        assetsLoaded = true;
    }

    public void LoadMainLevel() {
        SoundsController.instance.EnableMainMenuSource();
        StartCoroutine(DisplayLoadingScreen());
    }

    public void LoadTutorial() {
    }
    /// <summary>
    /// Progress runs from 0 to 100 and maps to a bar width of 0 to 241 units. For example, 50 gives
    /// 120.5.
    /// </summary>
    private void SetProgressValue(float progress) {
        loadProgress = progress;

        var s = loaderProgress.rectTransform.sizeDelta;
        s.x = progress / 100f * 241f;
        loaderProgress.rectTransform.sizeDelta = s;
    }

    /// <summary>
    /// True from the start of DisplayLoadingScreen until the screen has been hidden at its end.
    /// </summary>
    public static bool SHOWED {
        get;
        private set;
    }

    public static void StartLoading() {
        instance.StartCoroutine(instance.LoadingCoroutine());
    }

    /// <summary>
    /// Each of the five bundles adds 10 percent, the _Begin scene fills 50 to 90, and the bar jumps
    /// to 100 after the database and dogs are ready. For example, scene progress 0.5 shows 70.
    /// </summary>
    IEnumerator LoadingCoroutine() {
        SetProgressValue(0f);
        canvasGroup.alpha = 1f;
        bird.gameObject.SetActive(true);

        yield return Singleton<AssetLoadingManager>.Instance.LoadBundles();

        yield return AssetBundleManager.LoadAssetBundleCoroutine(AssetLoadingManager.Assets.DOGS);
        SetProgressValue(10f);
        yield return new WaitForSecondsRealtime(0.1f);
        yield return AssetBundleManager.LoadAssetBundleCoroutine(AssetLoadingManager.Assets.AUDIO);
        SetProgressValue(20f);
        yield return new WaitForSecondsRealtime(0.1f);

        yield return AssetBundleManager.LoadAssetBundleCoroutine(AssetLoadingManager.Assets.COMICS);
        SetProgressValue(30f);
        yield return new WaitForSecondsRealtime(0.1f);
        yield return AssetBundleManager.LoadAssetBundleCoroutine(AssetLoadingManager.Assets.MAIN);
        SetProgressValue(40f);
        yield return new WaitForSecondsRealtime(0.1f);
        yield return AssetBundleManager.LoadAssetBundleCoroutine(AssetLoadingManager.Assets.LOCATIONS_COMMON);
        SetProgressValue(50f);
        yield return new WaitForSecondsRealtime(0.1f);
        AssetBundleLoadLevelOperation operation = AssetBundleManager.LoadLevelAsync(AssetLoadingManager.Assets.BEGIN.GetString(), "_Begin", true);
        while (operation.MoveNext()) {
            SetProgressValue(50f + operation.progress * 40f);
            yield return null;
        }
        yield return null;
        yield return null;

        // InitDB below needs a DBController instance, so this loop polls each frame until one
        // exists.
        while (Singleton<DBController>.Instance == null) {
            yield return null;
        }

        yield return new WaitForSecondsRealtime(0.1f);
        yield return Singleton<DBController>.Instance.InitDB();


        yield return null;

        yield return DogsController.Init();

        SetProgressValue(100f);

        yield return FinishCoroutine();

        MainMenuWindow.StartMainMenu();

        yield return null;

        yield return AssetBundleManager.UnloadAllAssets();

        yield return null;

        camera.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fades the canvas and bird together from alpha 1 to 0 in 0.4 seconds of unscaled time, so the
    /// fade still runs while timeScale is 0.
    /// </summary>
    IEnumerator FinishCoroutine() {
        float startT = 1f;

        var bColor = bird.color;
        while (startT >= 0f) {
            startT -= Time.unscaledDeltaTime * 2.5f;
            canvasGroup.alpha = startT;
            bColor.a = startT;
            bird.color = bColor;
            yield return null;
        }
    }

    /// <summary>
    /// Advice keys run from Advices.0 to Advices.24. The indices in blockedAdvices are excluded
    /// from the random pick.
    /// </summary>
    public const int ADVICES_COUNT = 25;

    int[] blockedAdvices = { 22, 12, 16, 23, 18 };

    public bool levelLoaded;
	public CanvasGroup canvasGroup;

	/// <summary>
	/// Set to false from the second location load of a session onward.
	/// </summary>
	public static bool CURRENT_LOCATION_IS_FIRST_IN_CURRENT_SESSION = true;

    /// <summary>
    /// Marks the first location load of the session, which skips the autosave and scene teardown.
    /// </summary>
    private static bool FIRST_LOAD = true;

    public static bool IS_LOADING_NOW = true;
    public static bool loadedMap = false;
    /// <summary>
    /// Sets timeScale to 0, so the timed steps here use unscaledDeltaTime rather than scaled time.
    /// </summary>
    IEnumerator DisplayLoadingScreen() {
        SHOWED = true;
        if (Singleton<DogsController>.Instance) {
            Singleton<DogsController>.Instance.ClearLoadedDogs();
        }
        Time.timeScale = 0;
        camera.depth = 3;
        SleepController.SleepDogAfterLoad = false;
        IS_LOADING_NOW = true;
        SetProgressValue(0);
        SoundsController.instance.EnableMainMenuSource();
        SoundsController.instance.StartLoaderMusic(true);
        SetProgressValue(0);
        loadingBG.SetActive(true);
        int adviceIndex = 0;
        // Builds the list of pickable indices. 25 minus 5 blocked leaves 20 entries, and one is
        // chosen at random.
        int[] advices = new int[ADVICES_COUNT - blockedAdvices.Length];
        for (int i = 0, j = 0; i < ADVICES_COUNT; i++) {
            if (blockedAdvices.Contains(i)) {
                continue;
            }
            advices[j++] = i;
        }
        adviceIndex = advices[UnityEngine.Random.Range(0, advices.Length)];
        progressText.GetComponent<LocalizedText>().SetKey("Advices." + adviceIndex);
        yield return Singleton<DBController>.Instance.InitDB();

        yield return null;

        yield return Singleton<AssetLoadingManager>.Instance.LoadBundles();

        #region load assets from cache and unload all others
        AssetBundleManager.Log(AssetBundleManager.LogType.Info, "Manifest loaded:" + AssetBundleManager.AssetBundleManifestObject);
        yield return null;
        // The transaction opened here is closed by FinishTransaction near the end of the sequence.
        Singleton<DBController>.Instance.StartTransaction();

        // Init acts only once, and after GoToLocation it keeps the target that call chose.
        Singleton<LevelController>.Instance.Init();

		// On a later load, state is autosaved, the scene change is announced, persistent objects
		// are destroyed and the Empty scene is loaded to drop the old location. Exceptions during
		// this teardown are caught and ignored.
		if (FIRST_LOAD == false) {
			CURRENT_LOCATION_IS_FIRST_IN_CURRENT_SESSION = false;
			yield return Singleton<DBController>.Instance.AutoSaveForce();
			try {
				OnStartChangeScene.Invoke();
				Destroy(Singleton<TopObjectRegistrator>.Instance.gameObject);
				if (ExEvent.EventDispatcher.Instance != null) {
					Destroy(ExEvent.EventDispatcher.Instance.gameObject);
				}
			} catch (Exception) {
			}

			SceneManager.LoadScene("Empty");
			yield return null;
		} else {
			FIRST_LOAD = false;
			InGameAdController.Load();
		}
		// OnLevelLoaded in LevelController sets levelLoaded, which ends the wait below.
		Singleton<LevelController>.Instance.LoadNextLocation();
        while (!levelLoaded) {
			yield return null;
		}

		AssetLoadingManager.firstLoadOfLevel = true;
        #endregion

        yield return null;
        yield return null;
        yield return null;
		loadedMap = false;
        yield return SoundsController.instance.LoadSounds();

        yield return null;

        #region LoadMainScene

        // Loading the Main scene fills the bar from 0 to 50. For example, request progress 0.4
        // shows 20.
        AssetBundleLoadLevelOperation request = AssetBundleManager.LoadLevelAsync(AssetLoadingManager.Assets.MAIN.GetString(), "Main");
        if (request == null) {
            Debug.LogException(new NullReferenceException("Null main scene request"));
            yield break;
        }

        while (request.MoveNext()) {
            SetProgressValue(request.progress * 50f);
            yield return null;
        }

        AssetBundleManager.UnloadAssetBundle(AssetLoadingManager.Assets.BEGIN.GetString());
        AssetBundleManager.UnloadAssetBundle(AssetLoadingManager.Assets.MAIN.GetString());
        yield return null;

        // Starts downloading the shared location bundle only if it is missing, and waits until it
        // is present before InitByLocation.
        if (!AssetBundleManager.IsAssetBundleDownloaded(AssetLoadingManager.Assets.LOCATIONS_COMMON.GetString())) {
            AssetBundleManager.LoadAssetBundle(AssetLoadingManager.Assets.LOCATIONS_COMMON.GetString());
        }
        while (!AssetBundleManager.IsAssetBundleDownloaded(AssetLoadingManager.Assets.LOCATIONS_COMMON.GetString())) {
            yield return null;
        }

        ApplicationEvents.InitByLocation.Call();
        yield return null;
        yield return null;

        #endregion

        #region wait views
        while (!BackgroundController.bgLoaded) {
            yield return null;
        }

        yield return null;

        // Registration of top objects is skipped for additive locations.
        if (!LevelController.currentLevelData.IsAdditiveLocation) {
            yield return Singleton<TopObjectRegistrator>.Instance.RegisterAll();
        }
		yield return null;
		System.GC.Collect();
		yield return null;
		ApplicationEvents.OnLoad.Call();

		#endregion

		// MapController.loadingProgress drives the bar until loadedMap is true. The bar then eases
		// from 96 to 100 over 2 seconds of real time; one second in, it shows 98.
		SetProgressValue(50f);
		float time = 0;
        while (!loadedMap) {
            SetProgressValue(MapController.Instance.loadingProgress);
            yield return null;
        }

        while (time < 2) {
            time += Time.unscaledDeltaTime;
            SetProgressValue(Mathf.Lerp(96f, 100f, time / 2f));
            yield return new WaitForEndOfFrame();
        }

		// A failure here is logged so it does not stop the rest of the sequence.
		try {
			Singleton<DBController>.Instance.SaveCurrentVersion();
		} catch (Exception e) {
			Debug.LogException(e);
		}
		yield return null;
        #region HideLoadScreen
        NewShopController newShop = Singleton<NewShopController>.Instance;
		newShop.Init();
		System.GC.Collect();
		yield return null;
        yield return null;

        if (Singleton<SpecialActionsController>.Instance != null) {
            Singleton<SpecialActionsController>.Instance.OnFullFinishCompleted();
        }

        IS_LOADING_NOW = false;
        // Chooses the sound snapshot: comics when comics are active; sleep when sleeping and the
        // pause panel is hidden; normal when alive; otherwise slowed sound.
        if (!ComicsController.IsComicsActive()) {
            if (Singleton<SleepController>.Instance.IsSleeping) {
                if (!PausePanel.Instance.pauseGO.activeInHierarchy) {
					SoundsController.instance.SleepSnapshotActive(true, true);
                }
            } else if (Singleton<DeathContoller>.Instance.IsAlive) {
				SoundsController.instance.SleepSnapshotActive(false, true);
            } else {
				SoundsController.instance.SetSlowSound(false, 0.7f);
            }
        } else {
            SoundsController.instance.EnableComicsSnapshot(true);
        }

        // Skipped when the loaded location's save id is -1.
        if (!LevelController.ISTutorialStarted()) {
            Singleton<Purchaser>.Instance.InitializePurchasing();
            BillingController.instance.FillDonatSettings(Singleton<DonatPopup>.Instance);
        }

        ApplicationEvents.OnFinishLoad.Call();
        UnityDeeplinks.CheckDeeplinks();
        if (OnLevelLoad != null) {
            OnLevelLoad.Invoke();
        }
        // Closes the transaction opened before Init, then starts periodic saving.
        Singleton<DBController>.Instance.FinishTransaction();
		Singleton<DBController>.Instance.StartAutoSave();
		yield return null;
		yield return FinishCoroutine();
		yield return AssetBundleManager.UnloadAllAssetsWithoutComics(AssetLoadingManager.Assets.COMICS.GetString());
		yield return Resources.UnloadUnusedAssets();
		GC.Collect();
		camera.gameObject.SetActive(false);
        gameObject.SetActive(false);

        SoundsController.instance.StartAmbient(Singleton<PlayerController>.Instance.transform);
        SoundsController.instance.Invoke("DestroyMainMenuSource", 1);
        SHOWED = false;
        #endregion
    }
}
