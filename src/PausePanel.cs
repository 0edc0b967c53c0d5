using System.Linq;
using System;
using UnityEngine;
using Assets.Scripts.DB;

using GooglePlayGames;

public enum MenuState {
    Disabled, Active, Info, Back
}

public class PausePanel : MonoBehaviour, IWindow {
    public static PausePanel Instance;

    #region objects
    public GameObject infoGo;
    public GameObject pauseGO;

    public GameObject musicMuteObject;

    public GameObject oldTouchObject;

    public GameObject VibroMuteObject;

    public PauseButtonController pauseButton;
    public PauseButtonController unpauseButton;

    public Animation anim, soundAnimation, vibroAnim;
    public Animation companyInfo;

    public Animation touchAnim;

    public Animation closeInfoButtonAnim;

    public GameObject moreGamesButton, visiteSiteButton;

    public Animation[] topButtons;

    [SerializeField]
    GameObject _debugPanel;

    [SerializeField]
    GameObject _googlePlayButton;

    [SerializeField]
    GameObject _deathButton;

    public LogoutButton logoutButton;

    #endregion

    bool soundOn;
    bool oldTouch;

    public GameObject buttonPause;
    public GameObject ButtonUnpause;
    public GameObject touch; // панель касания
    public CanvasGroup ui;
    public LanguageChoisePanel lPanel;


    public GameObject[] statsLogs;
    public GameObject[] statsIcons;

    public static bool _STATS_LOG_ENABLE;


    public static bool _SpeedRaiseUp = true;

    void Awake() {
        companyInfo.gameObject.SetActive(false);
        moreGamesButton.SetActive(false);
        visiteSiteButton.SetActive(false);
        logoutButton.gameObject.SetActive(false);
        _googlePlayButton.SetActive(false);

        this.PositingIcon();

        Instance = this;

        infoGo.SetActive(false);
        pauseGO.SetActive(false);

        ui.alpha = 1f;

        anim = GetComponent<Animation>();

        VibroMuteObject.SetActive(!VibroController.GetActive());

        musicMuteObject.SetActive(SoundsController.instance.isMuted);

        soundOn = !SoundsController.instance.isMuted;

        _debugPanel.SetActive(false);
        _deathButton.SetActive(false);
    }

    void PlayTopButtonsAnim(bool show) {
        for (int i = 0; i < topButtons.Length; i++) {
            if (topButtons[i] != null) {
                if (topButtons[i].isPlaying) {
                    if (topButtons[i].clip == topButtons[i][(show) ? "In" : "Out"].clip) {
                        continue;
                    }
                }
                topButtons[i].clip = topButtons[i][(show) ? "In" : "Out"].clip;
                topButtons[i].Play();
            }
        }

        this.logoutButton.PlayButtonAnim(show);
    }

    public static bool SpeedRaiseUp {
        get {
            return _SpeedRaiseUp;
        }
        set {
            _SpeedRaiseUp = value;
        }
    }

    public void ChangePushesState() {
        PushNotifyController.instance.SetPushEnabled(!PushNotifyController.PushesEnabled);
    }

    void Update() {

        if (LoadingScreen.IS_LOADING_NOW || (ComicsController.instance != null && ComicsController.IsComicsActive()))
        {
            return;
        }

        if (SpeedRaiseUp && Time.timeScale < 1f) {
            Time.timeScale += Time.unscaledDeltaTime * 3f;
            if (Time.timeScale > 1f) {
                Time.timeScale = 1f;
            }
        }

        if (!SpeedRaiseUp && Time.timeScale > 0f) {
            if (Time.timeScale < (Time.unscaledDeltaTime * 3f)) {
                Time.timeScale = 0f;
            }
            else {
                Time.timeScale -= Time.unscaledDeltaTime * 3f;
            }
        }
    }

    void PositingIcon() {
        int numberOfObjects = 3;
        numberOfObjects -= 1;
        numberOfObjects -= 1;

        int number = 0;

        RectTransform trans = this.vibroAnim.GetComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(-(numberOfObjects * 105 / 2) + number * 105, trans.anchoredPosition.y);
        number += 1;

        trans = this.soundAnimation.GetComponent<RectTransform>();
        trans.anchoredPosition = new Vector2(-(numberOfObjects * 105 / 2) + number * 105, trans.anchoredPosition.y);
        number += 1;
    }

    public void ChangeInputLogShow() {
        TouchBehaviour.INPUT_LOG_ENABLE = !TouchBehaviour.INPUT_LOG_ENABLE;
    }

    public void ShowPause(bool force) {

        if (Singleton<InventoryItemsController>.Instance.itemPanelController.IsOpened()) {
            Singleton<InventoryItemsController>.Instance.itemPanelController.Close(false);
        }

        InterfaceController.instance.OnPause(true);
        InterfaceController.instance.OnShow(WindowType.PopupAlert, gameObject);

        UIEvents.ShowPause.Call();

        ui.alpha = 0f;

        UIEvents.OnWindowShow.Call(this);

        pauseGO.SetActive(false);

        pauseButton.gameObject.SetActive(true);
        pauseGO.SetActive(true);
        touch.SetActive(true);

        anim.clip = anim.GetClip("Show");

        anim.Stop();
        anim["Show"].time = 0f;
        anim["Show"].speed = 1f;

        anim.Play("Show");
        anim.Sample();

        anim["Show"].time = 0f;
        anim["Show"].speed = 1f;

        PlayTopButtonsAnim(true);

        if (force) {
            anim["Show"].time = anim["Show"].length;
            anim.clip = anim.GetClip("Show");
            anim["Show"].time = anim["Show"].length;

            buttonPause.SetActive(false);
            ButtonUnpause.SetActive(true);

            buttonPause.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        Time.timeScale = 0;
        SpeedRaiseUp = false;

        SoundsController.instance.OnWindowOrPauseOpen(true);

        InGameAdController.ShowIntersASCSDK();
    }

    public void Close(bool force = true) {
        InterfaceController.instance.OnPause(false);

        if (!force) {
            touch.SetActive(false);
        }

        Time.timeScale = 1;
        SpeedRaiseUp = true;

        lPanel.Hide();
        if (force) {
            ui.alpha = 1f;
            pauseGO.SetActive(false);
            pauseButton.gameObject.SetActive(true);
        }
        else {
            anim["Show"].time = anim["Show"].length;
            anim["Show"].speed = -1f;
            anim.clip = anim.GetClip("Show");
            anim.Play("Show");
            PlayTopButtonsAnim(false);
        }
        UIEvents.OnWindowHide.Call(this);

        SoundsController.instance.OnWindoworPauseClose(true);
    }

    public void ClickSoundButton() {
        soundOn = !soundOn;
        musicMuteObject.SetActive(!soundOn);

        SoundsController.instance.SetMuted(!soundOn);

        PlayerPrefs.SetString("SoundsMuted", (!soundOn).ToString());
        PlayerPrefs.Save();
    }

    public void Info() {
        ShowInfo();
    }

    public void ClearDB() {
        Singleton<DBController>.Instance.DropDB(true);
        Application.Quit();
    }

    public void VisitSite() {
        Application.OpenURL("http://www.studio.example");
    }

    public void MoreGames() {
        OpenMoreGames();
    }

    public static void OpenMoreGames() {
        if (Application.platform == RuntimePlatform.Android) {
            Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
        }
    }

    public void ShowInfo() {
        anim.clip = anim.GetClip("InfoShow");
        anim.Play("InfoShow");
        AnimationClip clip = unpauseButton.animation.GetClip("Out");
        unpauseButton.animation.clip = clip;
        unpauseButton.animation.Play("Out");
        lPanel.Hide();
        PlayTopButtonsAnim(false);
        UIEvents.OnWindowShow.Call(this);
    }

    public void PlayCloseButtonAnim(string anim) {
        unpauseButton.animation.clip = unpauseButton.animation.GetClip(anim);
        if (anim.Equals("In")) {
            unpauseButton.animation["In"].time = 1f;
        }
        unpauseButton.animation.Play(anim);
        lPanel.Hide();
    }

    public void HideInfo() {
        anim.clip = anim.GetClip("HideInfo");
        anim.Play("HideInfo");
        PlayTopButtonsAnim(true);
        UIEvents.OnWindowHide.Call(this);
    }

    public void DisablePause() {
        ui.alpha = 1f;
        pauseGO.SetActive(false);
        infoGo.SetActive(false);

        SpecialActionsController.CheckWindowWelcome(false);

        InterfaceController.instance.OnHide(WindowType.PopupAlert, gameObject);
    }

    public void PlayClickAnim(bool sound) {
        if (sound) {
            soundAnimation.Play("Click");
        }
        else {
            vibroAnim.Play("Click");
        }
    }

    public void SetActiveVibro() {
        VibroMuteObject.SetActive(VibroController.GetActive() == true);
        VibroController.SetActive(!VibroController.GetActive());
    }

    public static bool STATS_LOG_ENABLE {
        get {
            return _STATS_LOG_ENABLE;
        }
        set {
            _STATS_LOG_ENABLE = value;
            if (Instance) {
                foreach (var obj in Instance.statsLogs) {
                    obj.gameObject.SetActive(value);
                }
                foreach (var obj in Instance.statsIcons) {
                    obj.gameObject.SetActive(!value);
                }
            }
        }
    }

    GameObject portalGo;

    public void GetPortalPart() {
        if (portalGo) {
            return;
        }

        try {
            portalGo = Singleton<PortalController>.Instance.CreateNextPart(Singleton<PlayerController>.Instance.transform.position).gameObject;
            portalGo.GetComponent<Rigidbody2D>().velocity = new Vector2(UnityEngine.Random.Range(-1.5f, 1.5f), UnityEngine.Random.Range(0.05f, 0.2f));
            portalGo.GetComponent<ItemBehaviour>().PickupTrigger.GetComponent<ItemPickupTrigger>().ForcePickup();
        }
        catch (Exception) {
            throw;
        }

    }

    public void GetFullPortal() {
        Singleton<PortalController>.Instance.GetFullPortal();
    }

    public void GetOnePartPortal() {
        Singleton<PortalController>.Instance.GetOnePartPortal();
    }

    public void GetMoney() {
        Singleton<MoneyController>.Instance.AddMoney(999);
    }

    public void GetCrystalls() {
        Singleton<CrystalController>.Instance.AddCrystals(999);
    }

    public void ChangeStatsInputLogShow() {
        STATS_LOG_ENABLE = !STATS_LOG_ENABLE;
    }

    public void GoToFirstLocation() {
        Singleton<LevelController>.Instance.GoToLocation(
            new NextLocationEntry {
                asset = AssetLoadingManager.Assets.LOCATION0,
                index = 0
            });
    }

    public void StartRestorePurchases() {
        BillingController.instance.RestoreCompletedTransactions();
    }


    #region TURN ON SCREEN BLOCKER

    public GameObject screenBlocker;
    public LogoutButton logOutButton;

    void OnChangePurchaisenowProperty(bool b) {
        screenBlocker.SetActive(b);
        if (b) {
            Handheld.StartActivityIndicator();
        }
        else {
            Handheld.StopActivityIndicator();
        }
    }

    void OnEnable() {
        BillingController.OnChangePurchaisenowProperty += OnChangePurchaisenowProperty;
    }

    void OnDisable() {
        BillingController.OnChangePurchaisenowProperty -= OnChangePurchaisenowProperty;
    }

    #endregion


    public void KillDog() {
        Close();
        touch.SetActive(false);
        PauseButtonController.change = true;
        unpauseButton.OnIconChangeForce();

        try {
            PlayerController.IsForceDie = true;

            if (Singleton<SleepController>.Instance.IsSleeping) {
                Singleton<SleepController>.Instance.WakeUp();
            }

            Singleton<PlayerController>.Instance.ForceDie();
        }
        finally {
            PlayerController.IsForceDie = false;
        }

    }

    public void FarsiLinkInstagram() {
        Application.OpenURL("https://www.instagram.com/publisher_example/");
    }

    public void FarsiLinkTelegram() {
        Application.OpenURL("https://t.me/publisher_example");
    }

    public void ShowGoogleUI() {

#if UNITY_ANDROID

        if ((Social.Active as PlayGamesPlatform).localUser.authenticated) {
            (Social.Active as PlayGamesPlatform).ShowAchievementsUI();
        }
        else {
            SetActiveLoginWaiting(true);
            (Social.Active as PlayGamesPlatform).Authenticate(Callback, false);
        }
#endif
    }

    void Callback(bool b) {
        SetActiveLoginWaiting(false);
        if ((Social.Active as PlayGamesPlatform).localUser.authenticated) {
            logOutButton.Show();
        }
    }

    void SetActiveLoginWaiting(bool value) {
        if (value) {
            Handheld.StartActivityIndicator();
        }
        else {
            Handheld.StopActivityIndicator();
        }
        screenBlocker.SetActive(value);
    }

    public void GoogleLogout() {
#if UNITY_ANDROID
        (Social.Active as PlayGamesPlatform).SignOut();
#endif
    }

    public void CloseGame() {
        ApplicationController.Quit();
    }

    public void Show() {

    }

    public void Hide() {
        if (pauseGO.activeInHierarchy) {
            Instance.unpauseButton.OnClick();
        }
        else if (infoGo.activeInHierarchy) {
            this.HideInfo();
        }
    }

    public void DebugUnlockSecondLocation() {
        LevelController.OnBoughtDonatItem(Singleton<LevelController>.Instance.buyLocationItem.FirstOrDefault(item => !string.IsNullOrEmpty(item.storeID)).storeID, false);
    }

    public void EnergyZero() {
        Singleton<EnergyController>.Instance.TestEnergyZero();
    }
}
