/*
 * Fills one shop row with its icon, name and price, and sends Buy either to the inventory
 * controller or to the main-menu purchase popup. A row that has _actionTimer shows a countdown for
 * a limited offer. The offer lasts ACTION_HOURS from the time stored under "action_first_launch".
 * Init hides the row when that time is missing, has expired, or the offer was already bought.
 * Otherwise Init sets startingTimer, and Update turns that flag into the ActionTimer coroutine on
 * the next frame. OnDisable re-arms the flag so the countdown restarts after the row becomes
 * active again.
 */
using SmartLocalization.Editor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class DonatWindowElement : MonoBehaviour
{
	private const int ACTION_HOURS = 24;

	public AbstractItem item;
	public Image icon;
	public Image currency;
	public AspectRatioFitter icon_fitter;
	public AspectRatioFitter currency_fitter;
	public Animator animator;
	public Text lbl_name;
	public Text lbl_price;
	public Text lbl_descr;
	public Button elementButtonOpened;
	public float heightInCloseState;
	public float heightInOpenedState;
	public LayoutElement layoutElement;
	public UnlimEnergyBehaviour customUnlimEnergy;

	[SerializeField] private Text _actionTimer;
	
	private LocalizedText lbl_name_loc;
	private LocalizedText lbl_price_loc;
	private LocalizedText lbl_descr_loc;
	private bool startingTimer;
	private bool opened;

	public Sprite crystallSprite;

	public Sprite readSprite;
	private bool wasSounded;
	public float soundYPos;
	private float lastPos;

	public List<GameObject> hideObjects;
	private bool hided;
	private bool _issetBilling = false;
	private LocalizedText price_loc;

	private void Start()
	{
		Init();
	}

	public void Init()
	{
		Init(item);
	}

	public void Init(AbstractItem item)
	{
		this.item = item;
		// Rows with customUnlimEnergy or no item skip all setup, including the offer check.
		if (item == null || customUnlimEnergy != null)
		{
			return;
		}

		if (icon != null)
		{
			icon.sprite = item.GetIcon();
			// The aspect ratio comes from the sprite bounds, so a 200 by 100 sprite gives 2.
			icon_fitter.aspectRatio = icon.sprite.bounds.size.x / icon.sprite.bounds.size.y;
		}

		if (lbl_name != null)
		{
			lbl_name.text = item.GetName();
			if (lbl_name_loc == null)
				lbl_name_loc = lbl_name.GetComponent<LocalizedText>();
			lbl_name_loc.CheckRT();
		}

		if (lbl_descr != null)
		{
		}

		// Price text is set only once, and only after Purchaser is initialised. Calls made earlier
		// leave _issetBilling false so that a later Init can retry.
		if (!_issetBilling && Singleton<Purchaser>.Instance.IsInitialized())
		{
			SetBillingInfo(Singleton<Purchaser>.Instance.AscBillProducts
				.FirstOrDefault(element => element.productId.Equals(item.storeID)));
			
			if(item.Name.Equals("UI.Donat.Name.4")) {
			  transform.Find("Place/Badge").gameObject.SetActive(false);
			}
			
			_issetBilling = true;
		}

		if (_actionTimer != null)
		{
			if (PlayerPrefs.HasKey("action_first_launch"))
			{
				// The stored start time is a DateTime saved in binary form as a string. The row
				// stays visible while elapsed time is under 24 * 3600 = 86400 seconds and the
				// offer is unbought.
				if ((UnbiasedTime.UtcNow() -
				     DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("action_first_launch")))).TotalSeconds <
				    ACTION_HOURS * 3600 && !PlayerPrefs.HasKey("buy_action_good"))
				{
					startingTimer = true;
				}
				else
				{
					StopAllCoroutines();
					gameObject.SetActive(false);
				    startingTimer = false;
				}
			}
			else
			{
				StopAllCoroutines();
				gameObject.SetActive(false);
			    startingTimer = false;
			}
		}
	}

	public void Buy()
	{
    if (Singleton<InventoryItemsController>.Instance == null) {
      // Without an InventoryItemsController, as in the main menu, the purchase goes through the
      // popup script.
      Singleton<DogsChoiser>.Instance.DonatPopupMainMenuScript.BuyItem(item);
    }
    else {
		  // The animation replays from its start, picking the clip that matches the opened state.
		  animator.Play(opened ? "BuyOpen" : "BuyClose", 0, 0);
      Singleton<InventoryItemsController>.Instance.BuyItem(item, true);
    }
	}

	/// <summary>
	/// Each overload takes one billing backend's product type. Only the ASCPayParams overload also
	/// writes the coin count into the description.
	/// </summary>
	public void SetBillingInfo(Product regProducts)
	{
		string price = BillingController.GetPrice(regProducts.definition.id);
		lbl_price.text = price;
	}

	public void SetBillingInfo(AmazonApi.BillingProdict regProducts)
	{
	  lbl_price.text = regProducts.price;
	}

	public void SetBillingInfo(ASCPayParams regProducts)
	{
	  lbl_price.text = BillingController.GetPrice(regProducts.productId);
		lbl_descr.text = regProducts.coinNum.ToString();
	}

	public void SetBillingInfo(com.obdatec.brirevio.supersdk.BillingProducts regProducts)
	{
		lbl_price.text = regProducts.price.ToString();
	}

	public void SetBillingInfo(Purchaser.IAPItemEntry regProducts)
	{
	  lbl_price.text = regProducts.MarketPriceAndCurrency;
	}

	private void Update()
	{
		if (startingTimer)
		{
			// Clearing the flag first means each arming starts exactly one coroutine.
			startingTimer = false;
			StartCoroutine(ActionTimer());
		}
	}

	private void OnDisable()
	{
		if (_actionTimer!=null)
		{
			// Coroutines stop when the object is deactivated. Re-arming the flag lets Update start
			// a fresh countdown once the row is active again.
			startingTimer = true;
		}
	}

	private IEnumerator ActionTimer()
	{
		var endActionTime = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("action_first_launch")))
			.AddHours(ACTION_HOURS);
		while (true)
		{
			if (UnbiasedTime.UtcNow() > endActionTime)
			{
				gameObject.SetActive(false);
				yield break;
			}

			var diffTime = endActionTime - UnbiasedTime.UtcNow();
			// TimeSpan components are zero-padded to two digits.
			var secS = diffTime.Seconds.ToString();
			var minS = diffTime.Minutes.ToString();
			if (secS.Length < 2)
			{
				secS = "0" + secS;
			}

			if (minS.Length < 2)
			{
				minS = "0" + minS;
			}

			if (_actionTimer != null)
			{
				// For 1h 5m 3s this shows "1:05:03", for 0h 5m 3s it shows "05:03", and for 0h 0m
				// 7s it shows "07".
				_actionTimer.text = (diffTime.Hours != 0 ? diffTime.Hours + ":" : string.Empty) +
				                    (diffTime.Hours == 0 && diffTime.Minutes == 0 ? string.Empty : minS + ":") + secS;
			}

			// The realtime wait keeps the countdown ticking even when Time.timeScale is zero.
			yield return new WaitForSecondsRealtime(1f);
		}
	}
}
