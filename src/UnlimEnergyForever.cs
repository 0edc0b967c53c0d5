/*
 * Any purchase, restored or not, grants the MAX unlimited-energy type.
 */
using UnityEngine;

public class UnlimEnergyForever : ActionBehaviour
{
 
    public override void OnBuy(bool isRestore)
    {
        Singleton<EnergyController>.Instance.OnBuyUnlimEnergy(UnlimEnergyType.MAX);
    }
}
