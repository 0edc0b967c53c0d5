/*
 * Stage subtype holding a minimum energy percent; its progress handler override is empty.
 */
using UnityEngine;

public class AchievementLowEnergyStage : AchievementStage
{
    public float minEnergyPercent;
    
    public override void OnProgressAdd(AchievementEvents.OnProgressAdd e)
    {
    }
}
