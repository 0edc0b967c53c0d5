/*
 * Tracks which location is current and which is loaded next, and saves the chosen location index
 * and the bought-location flags through DBController. Init reads or creates the saved index
 * parameter and builds a NextLocationEntry from it. LoadNextLocation then queues the location
 * prefab, and OnLevelLoaded stores the loaded UniLocationData and its location as current.
 * GoToLocation sets a new target and reopens the loading scene. A purchase marks a per-location
 * flag and queues it in needSaveList, which is written on Save, or at once when no
 * PlayerController exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Extensions;
using AssetBundles;
using SmartLocalization;
using PCGeneration;
using DG.Tweening;
using SmartLocalization.Editor;

public class LevelController : Singleton<LevelController> {
    /// <summary>
    /// Also serves as the fallback level id when no controller or current location exists.
    /// </summary>
    public const int UNI_LEVEL = 0;
    public static int currentLevel {
        get {
            if (Singleton<LevelController>.Instance == null) {
                return UNI_LEVEL;
            }
            if (currentLevelData == null) {
                return UNI_LEVEL;
            }
            return currentLevelData.SaveID;
        }
    }

    /// <summary>
    /// For an additive location, returns the save id of its main location rather than its own.
    /// </summary>
    public static int currentMainLevel {
        get {
            if (Singleton<LevelController>.Instance == null) {
                return LevelController.UNI_LEVEL;
            }
            if (currentLevelData == null) {
                return LevelController.UNI_LEVEL;
            }
            if (currentLevelData.IsAdditiveLocation) {
                return currentLevelData.mainLocation.SaveID;
            }
            return currentLevelData.SaveID;
        }
    }

    public static AbstractLocationData currentMainLevelData {
        get {
            if (Singleton<LevelController>.Instance == null) {
                return null;
            }
            if (currentLevelData == null) {
                return null;
            }
            if (currentLevelData.IsAdditiveLocation) {
                return currentLevelData.mainLocation;
            }
            return currentLevelData;
        }
    }

    public static UniLocationData currentUniLocationData {
        get;
        private set;
    }

    /// <summary>
    /// Requires currentLevelData to be set. An additive location yields its own mainLocationData;
    /// any other yields the loaded UniLocationData.
    /// </summary>
    public static UniLocationData currentMainUniLocationData {
        get {
            if (currentLevelData.IsAdditiveLocation) {
                return currentLevelData.mainLocationData;
            }
            return currentUniLocationData;
        }
    }

    /// <summary>
    /// Parameter 5200 whose IntValue is the index of the location to load; CheckData loads or
    /// creates it.
    /// </summary>
    private DBParametrData data;
    public static bool toTutorial = false;
    public UniLocationData tutorialLocation;
    public string ResourcesFolder;
    /// <summary>
    /// Static backing field of currentLevelData, shared by every LevelController instance.
    /// </summary>
    public static AbstractLocationData _currentLevelData = null;

    private NextLocationEntry _nextLocationEntry;
    private bool needInit = true;

    public static AbstractLocationData currentLevelData {
        get {
            return _currentLevelData;
        }
        set {
            _currentLevelData = value;
        }
    }

    private bool needSave;
    /// <summary>
    /// Parameters changed by purchases; SaveBoughtData writes them and then clears the list.
    /// </summary>
    public List<DBParametrData> needSaveList = new List<DBParametrData>();
    public List<LocationDonatItem> buyLocationItem;
    /// <summary>
    /// Maps a store id to its bought-location parameter. It is filled from the database in
    /// LoadBoughtData and on purchase.
    /// </summary>
    private Dictionary<string, DBParametrData> locationBuyDatas = new Dictionary<string, DBParametrData>();
    private bool needSaveBoughtdata;

    public LevelController()
        : base() {
        // Registers itself as the singleton instance as soon as the object is constructed, so
        // static accessors work before Start.
        Singleton<LevelController>.Instance = this;
    }

    /// <summary>
    /// Loads the parameter only once. If the database has none, it creates one and flags it for
    /// saving. Its IntValue is the tutorial location's save id when toTutorial is set (game version
    /// 2256 or later sets it); otherwise it is UNI_LEVEL.
    /// </summary>
    public void CheckData() {
        if (data != null) {
            return;
        }

        data = Singleton<DBController>.Instance.GetParamData(5200, UNI_LEVEL);
        if (data == null) {
            data = new DBParametrData(5200, UNI_LEVEL);
            if (Singleton<DBController>.Instance.GetGameVersion() >= 2256) {
                toTutorial = true;
            }
            data.IntValue = toTutorial ? tutorialLocation.location.SaveID : UNI_LEVEL;
            needSave = true;
        }
    }

    /// <summary>
    /// Makes sure the parameter exists, then returns the saved index of the location to load.
    /// </summary>
    public static int GetLevelForLoad {
        get {
            Singleton<LevelController>.Instance.CheckData();
            return Singleton<LevelController>.Instance.data.IntValue;
        }
    }

    void Start() {
        LoadBoughtData();
    }

    /// <summary>
    /// Also overwrites the saved index with entry.index and marks it for the next Save, so later
    /// sessions resume at this location.
    /// </summary>
    void SetNextLocation(NextLocationEntry entry) {
        _nextLocationEntry = entry;
        CheckData();
        data.IntValue = entry.index;
        needSave = true;
    }

    /// <summary>
    /// Requires Init or GoToLocation to have set _nextLocationEntry first. The prefab named
    /// UniLocation_&lt;index&gt; is requested from the entry's bundle, and the result goes to
    /// OnLevelLoaded.
    /// </summary>
    public void LoadNextLocation() {
        AssetLoadingManager.EnqueueOpertion<GameObject>(_nextLocationEntry.asset.GetString(), "UniLocation_" + _nextLocationEntry.index, OnLevelLoaded);
    }

    /// <summary>
    /// Acts once per instance. GoToLocation clears needInit beforehand, so the target it set is
    /// kept instead of being replaced by the saved index. Here the bundle is chosen by GetAsset
    /// from that index.
    /// </summary>
    public void Init() {
        if (!needInit) {
            return;
        }
        needInit = false;

        toTutorial = !PlayerPrefs.HasKey("TutorialCompleted");
        toTutorial = false;
        // Checked before CheckData because CheckData reads from the database controller.
        if (Singleton<DBController>.Instance == null) {
            throw new NullReferenceException("DBController null in init");
        }
        CheckData();
        SetNextLocation(new NextLocationEntry {
            none = false,
            asset = AbstractLocationData.GetAsset(data.IntValue),
            index = data.IntValue
        });
    }

    /// <summary>
    /// When the loaded location is additive, the player is dead and a main location is assigned,
    /// the main location's data is used instead. Setting levelLoaded ends the loading coroutine's
    /// wait.
    /// </summary>
    void OnLevelLoaded(GameObject locobj) {
        currentUniLocationData = locobj.GetComponent<UniLocationData>();
        if (currentUniLocationData.location.IsAdditiveLocation) {
            if (DeathContoller.IsDeathStatic() && currentUniLocationData.location.mainLocationData != null) {
                currentUniLocationData = currentUniLocationData.location.mainLocationData;
            }
        }
        currentLevelData = currentUniLocationData.location;
        LoadingScreen.instance.levelLoaded = true;
    }

    /// <summary>
    /// Writes the index parameter only when it changed and the database exists, then flushes the
    /// bought-location parameters.
    /// </summary>
    public void Save() {
        if (needSave && Singleton<DBController>.Instance != null) {
            needSave = false;
            Singleton<DBController>.Instance.AddObject(data, false);
        }
        SaveBoughtData();
    }

    public static bool ISTutorialStarted() {
        return currentLevel == -1;
    }

    public void LoadCurrentLevel() {
        SceneChanger.instance.GoToLoadinScene();
    }

    public void GoToNextLocation() {
        GoToLocation(currentLevelData.nextLocation);
    }

    public void GoToLocation(AbstractLocationData locData) {
        GoToLocation(locData.nextLocation);
    }

    /// <summary>
    /// Clearing needInit stops the Init call made during loading from replacing this target with
    /// the saved index.
    /// </summary>
    public void GoToLocation(NextLocationEntry entry) {
        needInit = false;
        SetNextLocation(new NextLocationEntry {
            none = false,
            asset = entry.asset,
            index = entry.index
        });
        SceneChanger.instance.GoToLoadinScene();
    }

    /// <summary>
    /// Sets the loaded location as current directly, marks the index parameter for saving and
    /// reopens the loading scene.
    /// </summary>
    void Callback(GameObject locobj) {
        CheckData();
        currentUniLocationData = locobj.GetComponent<UniLocationData>();
        currentLevelData = currentUniLocationData.location;

        needSave = true;

        SceneChanger.instance.GoToLoadinScene();
    }

    /// <summary>
    /// Uses the same bundle choice and prefab naming as LoadNextLocation. The caller supplies the
    /// callback, and no controller state changes.
    /// </summary>
    public void LoadLocation(int i, Action<GameObject> callback) {
        AssetLoadingManager.EnqueueOpertion<GameObject>(
            AbstractLocationData.GetAsset(i).GetString(),
            "UniLocation_" + i,
            callback
            );
    }

    public void LoadLocation(NextLocationEntry location) {
        GoToLocation(location);
    }

    /// <summary>
    /// Returns true for an empty id, or when the version lacks the NewWearAndLocationChoise flag.
    /// Otherwise it returns true only when a stored parameter for the id has BoolValue set.
    /// </summary>
    public static bool IsBoughtSecondLocation(string id) {
        if (String.IsNullOrEmpty(id)) {
            return true;
        }
        if ((VersionDependController.GetVersionGeneration() & VersionGeneration.NewWearAndLocationChoise) != VersionGeneration.NewWearAndLocationChoise) {
            return true;
        }
        if (Singleton<LevelController>.Instance.locationBuyDatas == null) {
            return false;
        }
        if (Singleton<LevelController>.Instance.locationBuyDatas.ContainsKey(id)) {
            return Singleton<LevelController>.Instance.locationBuyDatas[id].BoolValue;
        }

        return false;
    }

    /// <summary>
    /// Counts the buyLocationItem entries whose location counts as bought; entries with an empty
    /// storeID always count.
    /// </summary>
    public static int GetLevelCount() {
        int openedLocationsCount = 0;
        foreach (var item in Singleton<LevelController>.Instance.buyLocationItem) {
            if (IsBoughtSecondLocation(item.storeID)) {
                openedLocationsCount++;
            }
        }
        return openedLocationsCount;
    }

    /// <summary>
    /// Ignores ids missing from buyLocationItem and ids already marked bought. A new id gets a
    /// parameter keyed SECOND_LOCATION_BOUGHT plus the item's location index. An existing parameter
    /// is switched to true and queued again.
    /// </summary>
    public static void OnBoughtDonatItem(string id, bool restored) {
        if (Singleton<LevelController>.Instance.buyLocationItem.All(item => item.storeID != id)) {
            return;
        }
        if (!Singleton<LevelController>.Instance.locationBuyDatas.ContainsKey(id)) {
            DBParametrData newLocationBuyData = new DBParametrData(SaveController.SECOND_LOCATION_BOUGHT + Singleton<LevelController>.Instance.buyLocationItem.FirstOrDefault(item => item.storeID == id).location.index, 0);
            newLocationBuyData.BoolValue = true;
            Singleton<LevelController>.Instance.needSaveList.Add(newLocationBuyData);
            Singleton<LevelController>.Instance.locationBuyDatas.Add(id, newLocationBuyData);
        } else {
            if (Singleton<LevelController>.Instance.locationBuyDatas.ContainsKey(id) && Singleton<LevelController>.Instance.locationBuyDatas[id].BoolValue) {
                return;
            }
            Singleton<LevelController>.Instance.locationBuyDatas[id].BoolValue = true;
            Singleton<LevelController>.Instance.needSaveList.Add(Singleton<LevelController>.Instance.locationBuyDatas[id]);
        }

        Singleton<LocationChoiseWindow>.Instance.RefreshButtons();

        // With no PlayerController present, the queued parameters are written at once in their own
        // transaction instead of waiting for Save.
        if (Singleton<PlayerController>.Instance == null) {
            Singleton<DBController>.Instance.StartTransaction();
            Singleton<LevelController>.Instance.SaveBoughtData();
            Singleton<DBController>.Instance.FinishTransactionForce();
        }
    }

    /// <summary>
    /// Adds only parameters already in the database. Items without one stay absent and therefore
    /// read as not bought.
    /// </summary>
    void LoadBoughtData() {
        foreach (LocationDonatItem item in buyLocationItem) {
            DBParametrData newLocationBuyData = Singleton<DBController>.Instance.GetParamData(SaveController.SECOND_LOCATION_BOUGHT + item.location.index, 0);
            if (newLocationBuyData != null && !locationBuyDatas.ContainsKey(item.storeID)) {
                locationBuyDatas.Add(item.storeID, newLocationBuyData);
            }
        }
    }

    void SaveBoughtData() {
        // The list is cleared after writing so the same parameters are not written again on every
        // Save.
        if (needSaveList.Any()) {
            for (int i = 0; i < needSaveList.Count; i++) {
                Singleton<DBController>.Instance.AddObject(needSaveList[i], false);
            }
            needSaveList.Clear();
        }
    }

    /// <summary>
    /// Checks the saved index due to be loaded, whereas ISTutorialStarted checks the location that
    /// is already loaded.
    /// </summary>
    public static bool TutorialWillBeLoaded() {
        if (Singleton<LevelController>.Instance.data == null) {
            Singleton<LevelController>.Instance.CheckData();
        }
        return Singleton<LevelController>.Instance.data.IntValue == -1;
    }
}
