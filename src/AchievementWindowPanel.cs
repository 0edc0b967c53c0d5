using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement in the achievements window: its task, progress and stage; the award button shows
/// while the stage is completed and raises OnClickGetAwardForAchievementStage.
/// </summary>
public class AchievementWindowPanel : MonoBehaviour
{
    public Text taskText;
    public Text progressText;
    public Image progressBar;
    public Image[] stageStars;
    public GameObject getAwardButton;
    public GameObject awardedMark;
    public Animation animation;

    private AchievementStage stage;
    private AchievementData achievement;

    public void Init(AchievementStage stage, bool animate, bool updateProgress)
    {
        this.stage = stage;
        achievement = stage.achievementData;
        Refresh(animate, updateProgress);
    }

    public void Init(bool animate, bool updateProgress)
    {
        // A claimed stage leaves the live list when the next one replaces it.
        if (stage == null || !AchievementsController.instance.GetStages().Contains(stage))
        {
            stage = AchievementsController.instance.GetStages().FirstOrDefault(s => s.achievementData == achievement);
        }
        Refresh(animate, updateProgress);
    }

    public void Init(bool animate)
    {
        Init(animate, true);
    }

    private void Refresh(bool animate, bool updateProgress)
    {
        taskText.text = stage.GetTaskText();
        for (int i = 0; i < stageStars.Length; i++)
        {
            stageStars[i].color = i < stage.indexInAchievement || (i == stage.indexInAchievement && stage.status != AchievementStageStatus.IN_PROGRESS) ? Color.white : Color.gray;
        }
        if (updateProgress)
        {
            // A lower-is-better stage shows as a bool one does: none while in progress, all once done.
            float max = achievement.ShowAsBool ? 1f : stage.maxProgress;
            float shown = achievement.ShowAsBool || achievement.LowInsteadOfHightProgress ? (stage.status == AchievementStageStatus.IN_PROGRESS ? 0f : max) : Mathf.Min(stage.progress, stage.maxProgress);
            progressText.text = (int)shown + "/" + (int)max;
            progressBar.fillAmount = max > 0 ? shown / max : 1f;
        }
        getAwardButton.SetActive(stage.status == AchievementStageStatus.COMPLETED);
        awardedMark.SetActive(stage.status == AchievementStageStatus.AWARDED);
        if (animate)
        {
            animation.Play("Refresh");
        }
    }

    public void GetAward()
    {
        AchievementEvents.OnClickGetAwardForAchievementStage.Call(stage);
    }
}
