/*
 * When a collider carrying a PlayerController enters this 2D trigger, the current energy percent
 * is reported as progress for COME_TO_HOME_WITH_LOW_ENERGY achievements.
 */
using UnityEngine;

public class ComeHomeLowEnergyTrigger : Singleton<ComeHomeLowEnergyTrigger>
{
    public ComeHomeLowEnergyTrigger()
    {
        Instance = this;
    }
    public void OnTriggerEnter2D(Collider2D coll)
    {
        PlayerController player = coll.gameObject.GetComponent<PlayerController>();
        if (player != null)
        {
            AchievementEvents.OnProgressAdd.Call(AchievementConditionTypes.COME_TO_HOME_WITH_LOW_ENERGY, Singleton<EnergyController>.Instance.GetPercentValue());
        }
    }
}
