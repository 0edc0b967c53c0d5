/*
 * Sells or grants crystals instead of an inventory item. A real-currency purchase with a store ID
 * goes to billing, and any other purchase adds the money field directly. Roll rewards add count
 * crystals. FinishBuy takes the coin amount from the product list matching storeID, credits it,
 * shows the award screen and reports a "BUY_CRYSTALS" event.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class CrystalsAsGoods : AbstractItem, IBuyAble
{
	public int money = 0;
	public Sprite sprite;
	
	public override Sprite GetIcon()
	{
		return sprite;
	}

	public override bool ClickFromPanel()
	{
		throw new NotSupportedException();
	}

	public Guid ItemGUID { get; private set; }
	public string ItemGUIDString { get; private set; }

	public void OnBuy(bool b)
	{
		LogOutputHandler.instance.HandleLog("buy crystals as goods ", string.Empty, LogType.Error);

		// Soft-currency purchases, or ones with an empty store ID, skip billing.
		if (GetBuyAbleParams().Currency == BuyAbleItem.CurrencyType.Real && !string.IsNullOrEmpty(storeID))
		{
			try
			{
				BillingController.instance.BuyItem(storeID);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
		}
		else
		{
			CrystalController.Instance.AddCrystals(money);
		}
	}

	/// <summary>
	/// Here count is the crystal amount, and the position argument is not used.
	/// </summary>
	public override void OnGetByRoll(int count, bool sound, Vector2? notNeedParam)
	{
		CrystalController.Instance.AddCrystals(count);
		if (sound)
			SoundsController.instance.PlaySound(AudioTypes.NEW_OBJECT_FIND);
	}

	public override void FinishBuy(bool withEvent)
	{
		int money = this.money;
		// The money field is overwritten by the coinNum of the product whose productId equals
		// storeID.
		money = Purchaser.Instance.AscBillProducts.FirstOrDefault(element => element.productId.Equals(storeID)).coinNum;

		Hashtable item = new Hashtable();

		item.Add("Crystals", money);
		CrystalController.Instance.AddCrystals(money);

		InterfaceController.instance.awardScreen.Show(DonatPopup.Instance.crystalSprite, money);

		GameCenterController.ReportEvent("BUY_CRYSTALS", item);
	}
}
