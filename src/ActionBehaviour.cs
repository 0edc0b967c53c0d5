/*
 * Represents a purchasable special action. OnBuy hands its store ID to BillingController. When the
 * purchase completes, FinishBuy reports an analytics event, grants the reward for the action's
 * type and adds its crystals. FinishRestore handles restored purchases and re-grants only the
 * unlimited-energy part. The action is never shown in the item panel and has no icon.
 */
using System;
using UnityEngine;
using System.Collections;

public class ActionBehaviour : AbstractItem, IBuyAble
{
    public int actionID; //Числовой код действия для аналитики
    public Guid ItemGUID { get; private set; }
    public string ItemGUIDString { get; private set; }
    public int crystalsCount;
    /// <summary>
    /// Selects the reward in FinishBuy; a type without a case there grants crystals only.
    /// </summary>
    public SPECIAL_ACTION_TYPES type;
    public float energyWeeks;
    public bool welcomeBonus;

    public override Sprite GetIcon()
    {
        return null;
    }

    public override bool ClickFromPanel()
    {
        return false;
    }

    public override void OnBuy(bool b)
    {
        BillingController.instance.BuyItem(storeID);
    }

    public override void OnGetByRoll(int count, bool sound, Vector2? notNeedParam)
    {
    }

    public override void FinishBuy(bool withEvent)
    {
        //По факту это покупка спец. действия.

        //Отправка аналитики о покупке дейтсвия.
        Hashtable ht = new Hashtable();
        ht.Add("Number", actionID);
        GameCenterController.ReportEvent("BUY_ACTION", ht);

        switch (type)
        {
            case SPECIAL_ACTION_TYPES.CRYSTAL_WEAR:
                //Отдаем костюм.
                WearController.Instance.SetWearAsBoughtAndPutOn(SpecialActionsController.Instance.GetWearForAction());
                break;
            case SPECIAL_ACTION_TYPES.ENERGY:
                //Отдаем энергию.
                EnergyController.Instance.OnBuyUnlimEnergy(UnlimEnergyType.WEEK);
                break;
            case SPECIAL_ACTION_TYPES.UNLIM_ENERGY_CRYSTALS:
                //Отдаем энергию.
                EnergyController.Instance.OnBuyUnlimEnergy(UnlimEnergyType.MAX);
                break;
        }
        // Runs for every type after the type-specific reward, and shows the award screen even when
        // crystalsCount is zero.
        CrystalController.Instance.AddCrystals(crystalsCount);
            InterfaceController.instance.awardScreen.Show(DonatPopup.Instance.crystalSprite, crystalsCount);
    }

    public void FinishRestore()
    {
        // Only the unlimited-energy-for-crystals type is granted again; the costume, weekly energy
        // and crystals are not re-given on restore.
        switch (type)
        {
            case SPECIAL_ACTION_TYPES.UNLIM_ENERGY_CRYSTALS:
                //Отдаем энергию.
                EnergyController.Instance.OnBuyUnlimEnergy(UnlimEnergyType.MAX);
                break;
        }
    }
}
