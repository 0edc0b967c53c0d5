/*
 * On a fresh purchase grants 3000 money and 25 crystals; restores grant nothing.
 */
using UnityEngine;

public class FullGameActionBehaviour : ActionBehaviour
{
    public override void OnBuy(bool isRestore)
    {
        if (isRestore)
            return;
        Singleton<MoneyController>.Instance.AddMoney(3000);
        Singleton<CrystalController>.Instance.AddCrystals(25);
    }
}
