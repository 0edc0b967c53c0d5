/*
 * Opens and closes a purchase popup with DOTween scale sequences and runs a store purchase for an
 * item. On success it reports analytics, adds crystals to the stored parameter record, shows an
 * award and closes the popup. BuyItem keeps the item in _item, and OnFinishBuy reads it later, so
 * the callback always refers to the most recent BuyItem call. When the bought product is the timed
 * offer item, a PlayerPrefs flag is saved and every listed window element is re-initialised.
 * Elements that carry an offer timer then deactivate.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;

public class DonatPopupMainMenu : MonoBehaviour {
  [SerializeField]
  private AwardMainMenuWindow _awardMainMenuWindow;
  [SerializeField]
  private Sprite _crystalSprite;
  [SerializeField]
  private DonatWindowElement[] _donatWindowElement;
  [SerializeField]
  private AbstractItem _actionBuyableItem;
  [SerializeField]
  private RectTransform _popupImage;
  [SerializeField]
  private Animator _closeButton;
  private AbstractItem _item;

  public void Show()
  {
    // The reverse of Hide: the popup opens horizontally, then vertically.
    gameObject.SetActive(true);
    // Starting at zero width and a thin height lets X grow first and then Y, which is the end
    // state Hide leaves behind.
    _popupImage.localScale = new Vector3(0, 0.05f, 1);
    var sequence = DOTween.Sequence();
    sequence.Append(_popupImage.DOScaleX(1, .15f))
      .Append(_popupImage.DOScaleY(1, 0.25f));
    sequence.Play();
    _closeButton.Play("In");
  }
  
  public void Hide() {
		var sequence = DOTween.Sequence();
		sequence.Append(_popupImage.DOScaleY(0.05f, 0.25f))
			.Append(_popupImage.DOScaleX(0, .15f))
      .OnComplete(OnHide);
		sequence.Play();
    _closeButton.Play("Out");
  }

  private void OnHide() {
    gameObject.SetActive(false);
  }

  public void BuyItem(AbstractItem item)
  {
    _item = item;
    BuyAbleItem buyAbleItem = item.GetBuyAbleParams();

    // Items without buyable parameters return without starting a purchase, but _item has already
    // been overwritten.
    if (buyAbleItem == null)
    {
      return;
    }

    Singleton<Purchaser>.Instance.BuyProductID(item.storeID, OnFinishBuy);
  }

  private void OnFinishBuy(string id, bool status)
  {
    if (status)
    {
      string eventTag = "BUY_ITEM";
      Hashtable eventParams = new Hashtable();
      eventParams.Add("Name", _item.gameObject.name);
      eventParams.Add("Type", "ShopMainMenu");
      eventParams.Add("Price", _item.GetBuyAbleParams().GetPrice());
      eventParams.Add("Currency", _item.GetBuyAbleParams().GetCurrencyType());
		
      GameCenterController.ReportEvent(eventTag, eventParams);
		
			int cryst = (_item as CrystalsAsGoods).money;

      // The crystal amount comes from the coinNum of the billing product whose productId matches
      // the item's storeID.
      cryst = Singleton<Purchaser>.Instance.AscBillProducts.FirstOrDefault(element => element.productId.Equals(_item.storeID)).coinNum;
			
			Hashtable eventParams2 = new Hashtable();
			eventParams2.Add("Crystals", cryst);
			
			AddCrystals(cryst);
			
			_awardMainMenuWindow.ShowAward(_crystalSprite, cryst, null);
			
			GameCenterController.ReportEvent("BUY_CRYSTALS", eventParams2);

      if (id == _actionBuyableItem.storeID) {
        PlayerPrefs.SetInt("buy_action_good", 1);
        PlayerPrefs.Save();
        foreach (var element in _donatWindowElement) {
          element.Init();
        }
      }

      Hide();
    }     
  }
  
  private void AddCrystals(int crystals) 
  {          
    // With no saved record, counting starts from CrystalController.DefaultValue and the purchase
    // is added on top of it.
    DBParametrData data = Singleton<DBController>.Instance.GetParamData(100, 0);
		if(data == null)
    {
      data = new DBParametrData(100, 0);
      data.IntValue = CrystalController.DefaultValue;
    }
		data.IntValue += crystals;
    Singleton<DBController>.Instance.AddObject(data, false);
  }
}
