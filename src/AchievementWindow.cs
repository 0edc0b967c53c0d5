/*
 * Achievement list window. At Awake it builds a panel for each of the controller's current stages,
 * skipping any achievement with an FBLOGIN condition, and keeps the panels keyed by
 * AchievementData. Opening goes through the base Show, whose ContinueShow asks LightController to
 * show the collection window and refreshes every panel; FinishShow then activates the window.
 * Closing asks LightController to hide it, and FinishHide deactivates it and runs OnHide. Panels
 * are re-initialized when a new stage starts or the award window closes.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class AchievementWindow : AbstractWindow<AchievementWindow>
{
    public Animation buttonAnimator;

    public ScrollRect ScrollRect;

    public AchievementWindowPanel panelPrefab;

    public Transform panelsParent;

    /// <summary>
    /// Keyed by achievement, not stage, so the panel stays when the controller replaces a finished
    /// stage with the next one.
    /// </summary>
    private Dictionary<AchievementData, AchievementWindowPanel> panels = new Dictionary<AchievementData, AchievementWindowPanel>();

    /// <summary>
    /// Set by Hide and cleared in OnDisable, so repeated close clicks start only one hide.
    /// </summary>
    bool isClosing = false;

    public CanvasScaler scaler;

    public AchievementWindow()
    {
        Instance = this;
    }
    /// <summary>
    /// Panels are built from the stages that exist when this runs.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Init();
    }

    public void Init()
    {
        List<AchievementStage> achievements = AchievementsController.instance.GetStages();
        foreach (var achievement in achievements)
        {
            if (achievement.achievementData.conditions.ToList().Exists(x => x.type == AchievementConditionTypes.FBLOGIN)) continue;
            GameObject panelsGO = Instantiate(panelPrefab.gameObject);
            panelsGO.SetActive(true);
            panelsGO.transform.SetParent(panelsParent);
            AchievementWindowPanel panelScript = panelsGO.GetComponent<AchievementWindowPanel>();
            panelScript.Init(achievement, false, true);
            panels.Add(achievement.achievementData, panelScript);
            panelsGO.transform.localScale = Vector3.one;
        }
    }
    

    public override void OnEnable()
    {
        base.OnEnable();
        // 1 is the top of the list, so each opening starts scrolled to the top.
        ScrollRect.verticalNormalizedPosition = 1;
    }

    protected override void OnForceClose()
    {
        base.OnForceClose();
    }

    public void FinishShow()
    {
        gameObject.SetActive(true);
        // 0 matches width while the window is shown; FinishHide sets 1 to match height again.
        scaler.matchWidthOrHeight = 0;
    }

    

    public void Close()
    {
        Hide();
        buttonAnimator.Play("Out");
    }

    public void Open()
    {
        Show();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        isClosing = false;
    }

    /// <summary>
    /// Replaces the base Hide, so closeSound and the loading-screen check are not used; a click
    /// sound plays instead.
    /// </summary>
    public override void Hide()
    {
        if (isClosing)
        {
            return;
        }
        isClosing = true;
        SoundsController.instance.PlaySoundUI(AudioTypes.CLICK);
        Singleton<LightController>.Instance.HideCollectionWindow(FinishHide);
    }

    public void FinishHide()
    {
        gameObject.SetActive(false);
        scaler.matchWidthOrHeight = 1;
        OnHide();
    }

    public Transform maskTransform;

    protected override void ContinueShow()
    {
        Singleton<LightController>.Instance.ShowCollectionWindow(FinishShow);
        foreach (var item in panels.Values)
        {
            item.Init(false, true);
        }
    }

    public RectTransform screenRect;

    public VerticalLayoutGroup group;

    /// <summary>
    /// Scrolls the layout group so that obj sits mid-screen. The formula reduces to the child's
    /// distance from the top minus half the screen height, clamped between 0 and content height
    /// minus screen height. Example: content 2000, screen 600 and a child at -900 give 600. A null
    /// obj scrolls to the top.
    /// </summary>
    void CenterOnChild(RectTransform obj)
    {
        if (obj == null)
        {
            ScrollRect.verticalNormalizedPosition = 1;
            return;
        }
        float y = group.GetComponent<RectTransform>().sizeDelta.y;
        float pos = -obj.anchoredPosition.y;
        float barpos = y - pos;
        Vector2 scroolTogo = new Vector2(0, y / 2f + (y / 2f - barpos) - screenRect.sizeDelta.y + screenRect.sizeDelta.y / 2f);
        if(scroolTogo.y < 0) scroolTogo.y = 0;
        if(scroolTogo.y > y-screenRect.sizeDelta.y) scroolTogo.y = y-screenRect.sizeDelta.y;
        group.GetComponent<RectTransform>().anchoredPosition = scroolTogo;
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnStartNewStage))]
    public void OnClickGetAwardItem(AchievementEvents.OnStartNewStage e)
    {
        // Points the achievement's panel at the newly created stage.
        panels[e.stage.achievementData].Init(e.stage, false, false);
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnCloseAwardWindow))]
    public void OnCloseAwardWindow(AchievementEvents.OnCloseAwardWindow e)
    {
        panels[e.achievement].Init(true);
    }
}
