using Assets.Scripts.DB;

/// <summary>
/// Saved state of one achievement: its current stage, that stage's progress and status.
/// </summary>
public class DBAchievementData : DBData
{
    public string achievementGuid;
    public int currentStageIndex;
    public float progress;
    public AchievementStageStatus status;

    public override bool IsSameRecord(DBData other)
    {
        DBAchievementData data = other as DBAchievementData;
        return data != null && data.achievementGuid == achievementGuid;
    }
}
