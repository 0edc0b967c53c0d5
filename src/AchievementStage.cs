/*
 * One active stage of an achievement: a component that listens for progress events, filters them
 * by its condition type and updates progress until the target is reached. Completion sets the
 * status to COMPLETED and raises OnCompleteAchievementStage. While the stage is still in progress,
 * each change raises OnChangeAchievementStageData so the controller saves it. The status moves
 * from IN_PROGRESS to COMPLETED, then to AWARDED, which the controller sets when the award is
 * taken. Init must run before any event arrives, since every handler reads achievementData.
 */
using UnityEngine;
using SmartLocalization;

public enum AchievementStageStatus
{
    IN_PROGRESS,
    COMPLETED,
    AWARDED
}

public class AchievementStage : ExEvent.EventBehaviour
{
    public float progress { get; private set; }
    public AchievementConditionTypes type { get; protected set; }
    public AchievementStageStatus status = AchievementStageStatus.IN_PROGRESS;
    public float maxProgress { get; private set; }
    
    public AchievementData achievementData { get; private set; }

    public int indexInAchievement { get; private set; }

    /// <summary>
    /// Builds a localization key from numberInGameCenter padded to two digits, appending the
    /// one-based stage number when the condition overrides the task. The localized text is then
    /// formatted with maxProgress as an integer. Example: number 5 at stage index 1 gives the key
    /// Achievement.Task.052 with override, or Achievement.Task.05 without.
    /// </summary>
    public virtual string GetTaskText()
    {
        string taskText = null;
        if (achievementData.conditions[indexInAchievement].overrideTask)
        {
            string numberInGameCenterString = achievementData.numberInGameCenter.ToString();
            if (numberInGameCenterString.Length < 2)
            {
                numberInGameCenterString = "0" + numberInGameCenterString;
            }
            numberInGameCenterString += (indexInAchievement + 1).ToString();
            taskText = "Achievement.Task." + numberInGameCenterString;
        }
        else
        {
            string numberInGameCenterString = achievementData.numberInGameCenter.ToString();
            if (numberInGameCenterString.Length < 2)
            {
                numberInGameCenterString = "0" + numberInGameCenterString;
            }
            taskText = "Achievement.Task." + numberInGameCenterString;
        }
        taskText = LanguageManager.Instance.GetTextValue(taskText);
        taskText = string.Format(taskText, (int)maxProgress);
        return taskText;
    }


    public virtual AchivementAwardEntry[] award
    {
        get
        {
            return achievementData.conditions[indexInAchievement].award;
        }
    }

    /// <summary>
    /// Starts a fresh stage with zero progress; status keeps its current value, which is
    /// IN_PROGRESS on a new component.
    /// </summary>
    public void Init(AchievementData achievementData, int indexInAchievement)
    {
        var condition = achievementData.conditions[indexInAchievement];
        type = condition.type;
        progress = 0;
        maxProgress = condition.maxProgress;
        this.achievementData = achievementData;
        this.indexInAchievement = indexInAchievement;
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnProgressAdd))]
    public virtual void OnProgressAdd(AchievementEvents.OnProgressAdd e)
    {
        // A COMPLETED stage still takes progress, but CheckComplete returns early and no change
        // event is raised.
        if (status == AchievementStageStatus.AWARDED)
            return;

        if (e.type == type)
        {
            // From game version 2284 on, only the stage linked to the current location task takes
            // progress, and only while that task is STARTED.
            if (Singleton<DBController>.Instance.GetGameVersion() >= 2284)
            {
                if (Singleton<TaskLocationController>.Instance.GetCurrentTaskQuestData().AchievementStageLink != this || Singleton<TaskLocationController>.Instance.GetStateOfCurrentTask() != TaskLocationState.STARTED)
                {
                    return;
                }
            }
			// Example: with progress 3 and value 2, set mode gives 2 and add mode gives 5.
			if (achievementData.SetInsteadOfAddProgress)
			{
				progress = e.value;
			}
			else
			{
				progress += e.value;
			}
            CheckComplete();
            if (status == AchievementStageStatus.IN_PROGRESS)
            {
                AchievementEvents.OnChangeAchievementStageData.Call(this);
            }
        }
    }

    [ExEvent.ExEventHandler(typeof(AchievementEvents.OnProgressAddWithItem))]
    public virtual void OnProgressAddWithItem(AchievementEvents.OnProgressAddWithItem e)
    {
        // Unlike OnProgressAdd, this returns for COMPLETED stages as well as AWARDED ones.
        if (status != AchievementStageStatus.IN_PROGRESS)
            return;
        if (e.type == type)
        {
            // Only USE_ITEM conditions count item events, and only for the configured item.
            if (e.type == AchievementConditionTypes.USE_ITEM)
            {
                if (achievementData.conditions[indexInAchievement].item == e.item)
                {
                    if (Singleton<DBController>.Instance.GetGameVersion() >= 2284)
                    {
                        if (Singleton<TaskLocationController>.Instance.GetCurrentTaskQuestData().AchievementStageLink != this || Singleton<TaskLocationController>.Instance.GetStateOfCurrentTask() != TaskLocationState.STARTED)
                        {
                            return;
                        }
                    }
                    if (achievementData.SetInsteadOfAddProgress)
                    {
                        // In set mode, progress is 1 however many times the item is used.
                        progress = 1;
                    }
                    else
                    {
                        progress ++;
                    }
                    CheckComplete();
                    if (status == AchievementStageStatus.IN_PROGRESS)
                    {
                        AchievementEvents.OnChangeAchievementStageData.Call(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Low mode completes when progress is at or below maxProgress, normal mode when it is at or
    /// above. Example: with maxProgress 10, progress 8 completes in low mode but not in normal
    /// mode. The early return stops a COMPLETED stage from raising the completion event again.
    /// </summary>
    public virtual void CheckComplete()
    {
        if (status == AchievementStageStatus.COMPLETED) return;
        if(achievementData.LowInsteadOfHightProgress)
        {
            if (progress <= maxProgress)
            {
                status = AchievementStageStatus.COMPLETED;
                AchievementEvents.OnCompleteAchievementStage.Call(this);
            }
        }
        else
        {
            if (progress >= maxProgress)
            {
                status = AchievementStageStatus.COMPLETED;
                AchievementEvents.OnCompleteAchievementStage.Call(this);
            }
        }
    }

    /// <summary>
    /// Restores a saved stage with its stored progress and status.
    /// </summary>
    public void Init(AchievementData achievementData, int indexInAchievement, float progress, AchievementStageStatus status)
    {
        var condition = achievementData.conditions[indexInAchievement];
        type = condition.type;
        this.progress = progress;
        maxProgress = condition.maxProgress;
        this.achievementData = achievementData;
        this.status = status;
        this.indexInAchievement = indexInAchievement;
    }

    /// <summary>
    /// Sets progress without checking completion or raising events.
    /// </summary>
    public void SetProgress(float f)
    {
        progress = f;
    }

}
