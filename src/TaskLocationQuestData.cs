using System;
using System.Linq;

/// <summary>
/// One location task: a stage (stageIndex) of an achievement in location (save id).
/// AchievementStageLink is that stage while it is live, else null.
/// </summary>
[Serializable]
public class TaskLocationQuestData
{
    public int location;
    public AchievementData achievement;
    public int stageIndex;

    public AchievementStage AchievementStageLink
    {
        get
        {
            if (achievement == null || AchievementsController.instance == null)
            {
                return null;
            }
            return AchievementsController.instance.GetStages().FirstOrDefault(stage => stage.achievementData == achievement && stage.indexInAchievement == stageIndex);
        }
    }
}
