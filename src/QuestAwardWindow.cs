/*
 * Show stores the stage, registers the window as opened beside any other and fills it through
 * ContinueShow, which sizes the award rows to the stage's award and offers Claim only for a
 * completed stage. Claim sends the stage out and then hides the window. Hide unregisters the
 * window and raises the hide and close events; the close event reads the stage, so Show must have
 * set it before Hide runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The award of one achievement stage, opened over the achievements window: its task and award
/// items; Claim raises OnGetAwardAchievementStage, and closing raises OnCloseAwardWindow.
/// </summary>
public class QuestAwardWindow : AbstractWindow<QuestAwardWindow>
{
    public Text taskText;
    public Image[] awardIcons;
    public Text[] awardCounts;
    public GameObject claimButton;

    private AchievementStage stage;

    public QuestAwardWindow()
    {
        instance = this;
    }

    /// <summary>
    /// Opens even while another window (the achievements window) is open.
    /// </summary>
    public void Show(AchievementStage stage)
    {
        this.stage = stage;
        InterfaceController.instance.RegisterOpenedValue(gameObject, true);
        ContinueShow();
        if (openSound != AudioTypes.NONE)
        {
            SoundsController.instance.PlaySoundUI(openSound);
        }
    }

    protected override void ContinueShow()
    {
        taskText.text = stage.GetTaskText();
        AchivementAwardEntry[] award = stage.award;
        // Slot i is shown only while the award has an entry i: three slots and a two-entry award
        // hide the third slot, and a null award hides every slot. awardCounts needs at least as
        // many entries as awardIcons.
        for (int i = 0; i < awardIcons.Length; i++)
        {
            bool used = award != null && i < award.Length;
            awardIcons[i].gameObject.SetActive(used);
            awardCounts[i].gameObject.SetActive(used);
            if (used)
            {
                awardIcons[i].sprite = award[i].item.GetIcon();
                awardCounts[i].text = award[i].countSize.ToString();
            }
        }
        claimButton.SetActive(stage.status == AchievementStageStatus.COMPLETED);
        gameObject.SetActive(true);
    }

    public void Claim()
    {
        AchievementEvents.OnGetAwardAchievementStage.Call(stage);
        Hide();
    }

    public override void Hide()
    {
        // This return makes a second Hide, such as a close after Claim has already hidden the
        // window, raise no events again.
        if (!gameObject.activeSelf)
        {
            return;
        }
        base.Hide();
        gameObject.SetActive(false);
        InterfaceController.instance.RegisterOpenedValue(gameObject, false);
        UIEvents.OnWindowHide.Call(this);
        AchievementEvents.OnCloseAwardWindow.Call(stage.achievementData);
    }
}
