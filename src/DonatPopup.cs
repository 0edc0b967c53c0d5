/*
 * Runs one shop-style popup that switches among twelve content panels, such as the crystal video,
 * energy, store packs, actions, scroll offers, daily bonus and full game, by turning on one
 * GameObject per DonatType in SetMode. Show, ShowWithoutDefault and ForceShow open it either
 * through the base window flow or directly. The aswindows flag records which path was used, so
 * hiding, disabling and application pause each take the matching route. While the popup is open it
 * sets Time.timeScale to 0 and drives its Spine animation from unscaled time. Billing data comes
 * in through the FillBillingProducts overloads, and purchase results come back through the static
 * FinishBuy, which relies on the singleton the constructor registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using tt = com.obdatec.brirevio.supersdk;

/// <summary>
/// The popup is meant to have one instance: the constructor stores it in
/// Singleton&lt;DonatPopup&gt;.Instance, and the static FinishBuy and GetGuidOfDonatObject reach
/// the popup through that reference.
/// </summary>
public class DonatPopup : AbstractWindow<DonatPopup> {
// Constants. . . . . . . . . . . . . . . . . . . . . .                                                  Constants.
	public const string BUY_ACTION_GOOD_PLAYERPREF = "buy_action_good";

// Public fields. . . . . . . . . . . . . . . . . . . .                                                  Public fields.
	public Spine.Unity.SkeletonAnimation animation;
	public Animator closeButton;
	/// <summary>
	/// Paired with items by index in Awake and in FinishBuy, so elements needs at least as many
	/// entries as items.
	/// </summary>
	public DonatWindowElement[] elements;
	public AbstractItem[] items;

// Content fields . . . . . . . . . . . . . . . . . . .                                                  Content fields.
	public GameObject energyContent;
	public GameObject donatContent;
	public GameObject actionContent;
	public GameObject endGameContent;
	public GameObject bonusContent;
	public GameObject scrollActionContent;
	public GameObject welcomeBonusContent;
	public GameObject fullgameContent;
	public GameObject sharingContent;
	public GameObject fbFriendsInstalled;
	public GameObject buyNextLocationContent;

// Other properties . . . . . . . . . . . . . . . . . .                                                  Other properties.
	[SerializeField]
	private GameObject _ascSDKVideoContent;
	public UnityEngine.UI.Text endGamePriceOne;
	public UnityEngine.UI.Text endGamePriceTwo;
	public UnityEngine.UI.Text title;
	public UnityEngine.UI.Text actionCrystalsCount;
	public UnityEngine.UI.Text actionPrice;
	public UnityEngine.UI.Text welcomeBonusPrice;
	public UnityEngine.UI.Text fullgamePrice;
	public UnityEngine.UI.Text actionPriceSale;
	public UnityEngine.UI.Image actionPriceParentPanel;
	public UnityEngine.UI.Image actionWear;
	public GameObject actionWearPanel;
	public GameObject actionEnergyPanel;
	public UnityEngine.UI.Text welcomeBonusCrystallsCount;
	public GameObject screenBlocker;
	public UnityEngine.UI.Text inviteText;

// Private fields . . . . . . . . . . . . . . . . . . .                                                  Private fields.
	[SerializeField]
	private AbstractItem _actionBuyableItem;
	/// <summary>
	/// Set only in SetMode for the video mode when the free-crystal video is not ready. While it is
	/// true, Update rewrites the button text every frame.
	/// </summary>
	private bool _ascSDKTimer = false;
	/// <summary>
	/// Read and written through the ignoreStateEvents property. Do not set it directly, because the
	/// property also toggles the BlurBG component.
	/// </summary>
	private bool _ignoreStateEvents = false;
	private BlurBG _bg;
	/// <summary>
	/// Shown in place of a price when no billing list has arrived, when the id is unknown, or when
	/// the store reports a zero price.
	/// </summary>
	private const string NO_PRICE_TEXT = "-";

// Scroll actions . . . . . . . . . . . . . . . . . . .                                                  Scroll actions
	[UnityEngine.Header("Scroll actions")]
	// Content
	public GameObject sa_doubleAward;
	public GameObject sa_singleAward;
	public UnityEngine.Transform sa_doubleParentTop,
	sa_doubleParentBottom;
	public GameObject sa_doubleWear;
	public UnityEngine.UI.Image sa_doubleWearImage;
	public GameObject sa_doubleEnergy;
	public UnityEngine.UI.Text sa_doubleEnergyText;
	public GameObject sa_doubleCrystals;
	public UnityEngine.UI.Text sa_doubleCrystalsText;
	public UnityEngine.UI.Text sa_doublePrice;
	public UnityEngine.UI.Image sa_doubleScrollImage;
	public GameObject sa_singleCrystals;
	public UnityEngine.UI.Text sa_singleCrystalsText;
	public GameObject sa_singleEnergy;
	public UnityEngine.UI.Text sa_singleEnergyText;
	public UnityEngine.UI.Text sa_singlePrice;
	public UnityEngine.UI.Image sa_singlebigScrollImage;
	// Other properties
	[SerializeField]
	private UnityEngine.UI.Text _ascSDKButtonText;
	// Private fields
	private ActionScrollBehaviour currentScroll;
	private AbstractItem scrollWear;
	/// <summary>
	/// Copied from the scroll when it is shown. The same number fills the crystal label and is the
	/// amount credited in OnFinishBuyScroll, so the player receives exactly what was displayed.
	/// </summary>
	private int crystalsRandomCount;

// Billing fields . . . . . . . . . . . . . . . . . . .                                                  Billing fields.
	private Product[]                       billingProducts       = null;
	/// <summary>
	/// Each billing list below is stored only when its FillBillingProducts call receives a
	/// non-empty list. Otherwise it keeps its previous value, which starts as null.
	/// </summary>
	private List<Purchaser.IAPItemEntry>    SoomlaBillingProducts = null;
	private List<ASCPayParams>              ASCBillingProducts    = null;
	/// <summary>
	/// Read by UpdateInfoScroll to price scroll offers. GetPriceText reads only billingProducts.
	/// </summary>
	private List<tt.BillingProducts>        billingProductsTutti  = null;
	private List<AmazonApi.BillingProdict>  billingProductsAmazon = null;
	/// <summary>
	/// InitADSlot turns on exactly one of these three groups: available, not available, or not
	/// enabled.
	/// </summary>
	public GameObject[] donatAvailable;
	public GameObject[] donatNotAvailable;
	public GameObject[] donatNotEnabled;

// Mode fields . . . . . . . . . . . . . . . . . . . .                                                  Mode fields.
	public Sprite crystalSprite;
	/// <summary>
	/// Set by ShowAsAction before any mode switch. InitAsWelcomeBonus and BuyAction read its
	/// crystal count and store id.
	/// </summary>
	private ActionBehaviour action;

// Daily bonus members: . . . . . . . . . . . . . . . .                                                 Daily  bonus  members:
	public Sprite BonusPBACtiveSprite;
	/// <summary>
	/// UpdatePB addresses indexes 0 to 10, so this array needs at least as many entries as the day
	/// combo plus one, up to eleven.
	/// </summary>
	public UnityEngine.UI.Image[] pbElements;
	public UnityEngine.UI.Image dailyBonusItem;
	public GameObject dailyBonusCountGO;
	public UnityEngine.UI.Text dailyBonusItemCount;
	public GameObject dailyBonusDoubleButton;
	/// <summary>
	/// True after Show, ShowWithoutDefault or ContinueShow; false after ForceShow. When it is
	/// false, OnHide skips the base call, OnDisable raises UIEvents.OnWindowHide itself, and an
	/// application pause deactivates the object instead of calling the base.
	/// </summary>
	private bool aswindows = true;
// Unity flow . . . . . . . . . . . . . . . . . . . . .                                                  Unity flow.
	public DonatPopup() : base() {
		// Registers the instance at construction, before Awake, so static entry points can find it
		// even while the GameObject is inactive.
		Singleton<DonatPopup>.Instance = this;
	}

	/// <summary>
	/// Binds every element to the item at the same index, then asks BillingController to push the
	/// store data it already holds into this popup.
	/// </summary>
	void Awake () {
		for (var i = 0; i < items.Length; i++) {
			elements[i].Init(items[i]);
		}

		BillingController.instance.FillDonatSettings(this);
	}

	void Update() {
		if (_ascSDKTimer) {
			// Writes the countdown each frame, and switches to video mode once the video is ready.
			// SetMode clears _ascSDKTimer, so the countdown stops after that switch.
			_ascSDKButtonText.text = "等待" + ASCSDKManager.Instance.ReadyFreeCrystalsTimer();
			if (ASCSDKManager.Instance.IsReadyFreeCrystals()) {
                SetMode(DonatType.ASCSDK_VIDEO);
            }
		}
	}

	public override void OnEnable() {
		// When SetMode briefly activates the object to lay out content, this early return skips
		// the subscriptions, the coroutine and the time pause.
		if (ignoreStateEvents) {
			return;
		}
		base.OnEnable();
		// Subscribes here and unsubscribes in OnDisable, so the screen blocker follows the
		// purchase-in-progress flag only while the popup is enabled.
		BillingController.OnChangePurchaisenowProperty += OnChangePurchaisenowProperty;
        BillingController.instance.FillDonatSettings(this);
		StartCoroutine(PauseEnum());

		PausePanel.SpeedRaiseUp = false;
		// Freezes game time for as long as the popup is open. OnDisable, Hide and OnForceClose set
		// it back to 1.
		Time.timeScale = 0;
	}

	IEnumerator PauseEnum () {
		while (true) {
			yield return 0;
			if (animation.state != null) {
				// The Spine component would freeze along with game time, so this coroutine
				// advances it by unscaled delta times (1 - timeScale). With timeScale 0 it gets
				// the whole frame time, with 0.5 it gets half, and with 1 it gets nothing, because
				// the component's own update already covers that case.
				animation.state.Update (Time.unscaledDeltaTime*(1 - Time.timeScale));
			}
		}
	}

	private bool ignoreStateEvents {
		get {
			return _ignoreStateEvents;
		}
		// Getting the BlurBG lazily and disabling it while events are ignored keeps the blur from
		// appearing during the hidden layout pass in SetMode.
		set {
			_ignoreStateEvents = value;
			if (_bg == null) {
				_bg = this.gameObject.GetComponent<BlurBG>();
			}
			_bg.enabled = !value;
		}
	}

	public override void OnDisable () {
		if (ignoreStateEvents) {
			return;
		}

		base.OnDisable();
		// Cleared on every close, so the BuyScrollAction guard applies only to a single opening of
		// the popup.
		buyedInLastOPen = false;
		BillingController.OnChangePurchaisenowProperty -= OnChangePurchaisenowProperty;
		screenBlocker.SetActive(false);
		// Stops the activity indicator and every coroutine, including PauseEnum, so nothing runs
		// after the popup closes.
		Handheld.StopActivityIndicator();
		StopAllCoroutines();

		PausePanel.SpeedRaiseUp = true;
		Time.timeScale = 1f;
		// A popup opened with ForceShow is not handled by the base window flow, so its hide event
		// is raised here instead.
		if (!aswindows) {
			UIEvents.OnWindowHide.Call(this);
		}
	}

	/// <summary>
	/// Receives the purchase-in-progress flag. It blocks input with screenBlocker and shows the
	/// native activity indicator while a purchase runs, and removes both when it ends.
	/// </summary>
	private void OnChangePurchaisenowProperty(bool b) {
		screenBlocker.SetActive(b);
        if (b) {
            Handheld.StartActivityIndicator();
        }
        else {
            Handheld.StopActivityIndicator();
        }
    }

	/// <summary>
	/// Restarts the opening animation from time 0. If the Spine state has not been built yet, it
	/// initializes the component and sets the animation by name. It then refreshes the ad slots.
	/// </summary>
	protected override void ContinueShow () {
		aswindows = true;
        gameObject.SetActive (true);
		if (animation.state != null) {
			animation.state.ClearTrack (0);
			animation.state.SetAnimation (0, "In_big", false);
			animation.state.GetCurrent (0).TrackTime = 0;
			animation.state.Update (0);
		} else {
			animation.Initialize (true);
			animation.AnimationName = "In_big";
			animation.Update (0.01f);
		}
		InitADSlot();
	}

	protected override void OnForceClose () {
		PausePanel.SpeedRaiseUp = true;
		Time.timeScale = 1;
	    // In scroll mode only the time scale is restored; the animation reset and
	    // base.OnForceClose are skipped.
	    if (currentMode == DonatType.SCROll_ACTION) {
	        return;
	    }
	    animation.Initialize (true);
		animation.state.SetAnimation (0, "In_big", false);
		animation.state.GetCurrent (0).TrackTime = 0;
		animation.state.Update (0);
		animation.Initialize (true);
		base.OnForceClose();
	}

	public override void Hide() {
		if (!gameObject.activeInHierarchy) {
			return;
		}
		if (SocialWindowsController.IS_FB_OPENED) {
			return;
		}
		try {
			// Ignores a hide request while the opening or closing animation is still playing, so
			// repeated taps cannot start a second close.
			if (animation.AnimationName != null) {
				if (animation.AnimationName.Equals ("In_big") || animation.AnimationName.Equals ("Out_big")) {
					if (!animation.state.GetCurrent (0).IsComplete) {
						return;
					}
				}
			}
			PausePanel.SpeedRaiseUp = true;
			Time.timeScale = 1;
			base.Hide();
			// The close button's Out animation is played in every mode except GAMEBY_AD.
			if (currentMode != DonatType.GAMEBY_AD) {
                closeButton.Play("Out");
            }
			
			if (animation.state == null) {
				animation.AnimationName = "Out_big";
			} else {
				animation.state.ClearTrack (0);
				animation.state.SetAnimation (0, "Out_big", false);
			}
			// Waits one second, presumably to let Out_big play, before Disable runs OnHide and
			// deactivates the object.
			Invoke ("Disable", 1f);
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}

	public void ShowAsFBInstalled () {
		Show (DonatType.FBINSTALLED);
	}

	private void SetMode(DonatType type) {
		// SetMode may run before the popup is visible, as Update and ShowAsAction can call it. In
		// that case it activates the object with state events ignored, so OnEnable does nothing
		// and the blur stays off, then deactivates it again after the canvas update.
		if (!gameObject.activeInHierarchy) {
			ignoreStateEvents = true;
			gameObject.SetActive(true);
		}
		currentMode = type;
		// Only the video mode, while its video is not ready, runs the countdown in Update.
		_ascSDKTimer = false;
		// Exactly one content panel matches each mode. GAMEBY_AD has no panel of its own, so every
		// panel is hidden in that mode.
		energyContent.SetActive(type == DonatType.ENERGY);
		donatContent.SetActive(type == DonatType.DONAT);
		_ascSDKVideoContent.SetActive(type == DonatType.ASCSDK_VIDEO);
		actionContent.SetActive(type == DonatType.ACTION);
		endGameContent.SetActive(type == DonatType.END_GAME);
		bonusContent.SetActive(type == DonatType.BONUS);
		scrollActionContent.SetActive(type == DonatType.SCROll_ACTION);
		welcomeBonusContent.SetActive(type == DonatType.WELCOME_ACTION);
		fullgameContent.SetActive(type == DonatType.FULL_GAME);
		sharingContent.SetActive(type == DonatType.SHARING);
		fbFriendsInstalled.SetActive(type == DonatType.FBINSTALLED);
		buyNextLocationContent.SetActive(type == DonatType.NEXT_LOCATION);

		switch (type) {
			case DonatType.DONAT:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.Title");
				break;
			case DonatType.ASCSDK_VIDEO:
		        Debug.Log("sos: 1");
                title.text = "钻石奖励";
                // There are three button states: video ready with views left, ready but none left,
                // or not ready. Only the last case starts the countdown that Update keeps
                // refreshing.
                if (ASCSDKManager.Instance.IsReadyFreeCrystals())
                {
                    if (ASCSDKManager.Instance.IsCountReadyFreeCrystals())
                    {
                        _ascSDKButtonText.text = "观看广告";
                    }
                    else
                    {
						_ascSDKButtonText.text = "次日恢复";
					}
                }
                else
                {
                    _ascSDKTimer = true;
                    _ascSDKButtonText.text = "等待5:00";
                }
		        Debug.Log("sos: 2");
                break;
			case DonatType.ENERGY:
			case DonatType.GAMEBY_AD:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.TitleEnergy");
				break;
			case DonatType.ACTION:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.Action");
				break;
			case DonatType.END_GAME:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.MoneyForNL.Title");
				break;
			case DonatType.BONUS:
				// The day combo is zero-based and the title is one-based. For example, a combo of
				// 2 shows day 3.
				title.text = string.Format (SmartLocalization.LanguageManager.Instance.GetTextValue("UI.DailyBonus.Title"), DailyBonusController.instance.GetDayCombo() + 1);
				UpdateBonusInfo ();
				break;
			case DonatType.SCROll_ACTION:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Kennel.Sticker6");
				break;
			case DonatType.WELCOME_ACTION:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.WelcomeTitile");
				break;
			case DonatType.FULL_GAME:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.FullGame.Title");
				// Refreshes billing data so the full-game price is current. The text is written
				// only when it changed.
				BillingController.instance.FillDonatSettings(this);
				if (fullgamePrice.text != GetPriceText(Singleton<SpecialActionsController>.Instance.FullGameActionBehaviour.storeID)) {
					fullgamePrice.text = GetPriceText(Singleton<SpecialActionsController>.Instance.FullGameActionBehaviour.storeID);
				}
				break;
			case DonatType.SHARING:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.Friends.Title");
				break;
			case DonatType.FBINSTALLED:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.FriendsCounter.Title");
				break;
			case DonatType.NEXT_LOCATION:
				title.text = SmartLocalization.LanguageManager.Instance.GetTextValue("UI.Donat.BuyLocation.Title");
				break;
			default:
				// Any mode without a case here, NONE included, throws. Show(DonatType) and
				// ForceShow filter out NONE before they get this far.
				throw new ArgumentOutOfRangeException("type", type, null);
		}
		// Forcing a canvas rebuild before the object may be deactivated again lets the title
		// layout be measured while it is still active.
		Canvas.ForceUpdateCanvases();
		if (ignoreStateEvents) {
			gameObject.SetActive(false);
			ignoreStateEvents = false;
		}
		title.GetComponent<SmartLocalization.Editor.LocalizedText>().CheckRT();
	}

	private bool CanCreatePriceText() {
		return billingProducts != null;
	}

    public string GetPriceText(string id) {
        if (!CanCreatePriceText()) {
			return NO_PRICE_TEXT;
		}

		// Returns the localized price string of the first product whose definition id matches. Ids
		// that are missing or duplicated do not throw; they give the dash or the first match.
		var product = billingProducts.FirstOrDefault(billingProduct => billingProduct.definition.id == id);
		if (product == null) {
			return NO_PRICE_TEXT;
		}

		if (product.metadata.localizedPrice == new decimal(0)) {
			return NO_PRICE_TEXT;
		}
		return product.metadata.localizedPriceString;
	}

	public void ShowAsScroll(
										ActionScrollBehaviour scroll
										) {
		// Order matters here. Show() first puts the popup in video mode, SetMode then switches to
		// the scroll panel, and UpdateInfoScroll fills that panel last.
		DogBehaviour.instance.StopDog(DogStopReason.Just);
		currentScroll = scroll;
		crystalsRandomCount = currentScroll.crystalsCountSize;
		Show();
		SetMode (DonatType.SCROll_ACTION);
		UpdateInfoScroll();
	}

	private void UpdateInfoScroll() {

		// Each reward is a flag bit of the scroll type. A scroll with both the ENERGY and CRYSTALS
		// bits, for example, sets both booleans.
		bool energy = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.ENERGY) == ActionScrollBehaviour.ActionScrollTypes.ENERGY;
		bool wear = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.WEAR) == ActionScrollBehaviour.ActionScrollTypes.WEAR;
		bool crystals = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.CRYSTALS) == ActionScrollBehaviour.ActionScrollTypes.CRYSTALS;

		// Нужно проверить возможность применения носка
        if (wear) {
            // A wear reward counts only if the wear controller still has an unsold item with the
            // scroll's buff. That result is stored in scrollWear and reused when the purchase
            // completes.
            scrollWear = Singleton<WearController>.Instance.GetNotSoldItemByBuff(currentScroll.buff);
            wear = scrollWear != null;
        }
        // Если получается 2 или больше наград, используем правый окон
        if (wear && energy || wear && crystals || crystals && energy) {
            sa_doubleAward.SetActive(true);
            sa_singleAward.SetActive(false);

            sa_doubleEnergy.SetActive(energy);
            sa_doubleCrystals.SetActive(crystals);
            sa_doubleWear.SetActive(wear);
            if (energy) {
                // Energy goes in the bottom slot when crystals are also shown, and in the top slot
                // otherwise. Resetting the local position and scale after reparenting keeps the
                // icon in place in its new slot.
                sa_doubleEnergy.transform.SetParent(crystals ? sa_doubleParentBottom : sa_doubleParentTop);
                sa_doubleEnergy.transform.localPosition = Vector3.zero;
                sa_doubleEnergy.transform.localScale = new Vector3(100, 100, 1);
                if (currentScroll.energyDays == 1) {
                    sa_doubleEnergyText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Scrolls.DayOne"), 1);
                }
                else {
                    sa_doubleEnergyText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Scrolls.DayMany"), currentScroll.energyDays);
                }
            }
            if (crystals) {
                sa_doubleCrystalsText.text = crystalsRandomCount.ToString();
            }
            if (wear) {
                sa_doubleWearImage.sprite = scrollWear.GetIcon();
                // Matching the fitter's aspect ratio to the sprite's width divided by its height
                // keeps the icon from stretching. A 200 by 100 sprite gives 2.
                sa_doubleWearImage.gameObject.GetComponent<AspectRatioFitter>().aspectRatio = (sa_doubleWearImage.sprite.bounds.size.x / sa_doubleWearImage.sprite.bounds.size.y);
            }
            if (billingProductsTutti != null) {
                for (int i = 0; i < billingProductsTutti.Count; i++) {
                    // The whole list is scanned, so if several entries share the store id, the
                    // last one sets the price.
                    if (billingProductsTutti[i].storeId == currentScroll.storeID) {
                        sa_doublePrice.text = billingProductsTutti[i].price;
                    }
                }
            }
            sa_doubleScrollImage.sprite = currentScroll.icon;
        }
        else {
            sa_doubleAward.SetActive(false);
            sa_singleAward.SetActive(true);
            sa_singleEnergy.SetActive(energy);
            sa_singleCrystals.SetActive(crystals);
            sa_singlebigScrollImage.sprite = currentScroll.icon;
            if (energy) {
                if (currentScroll.energyDays == 1) {
                    sa_singleEnergyText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Scrolls.DayOne"), 1);
                }
                else {
                    sa_singleEnergyText.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Scrolls.DayMany"), currentScroll.energyDays);
                }
            }
            if (crystals) {
                sa_singleCrystalsText.text = crystalsRandomCount.ToString();
            }
            if (billingProductsTutti != null) {
                for (int i = 0; i < billingProductsTutti.Count; i++) {
                    if (billingProductsTutti[i].storeId == currentScroll.storeID) {
                        sa_singlePrice.text = billingProductsTutti[i].price;
                    }
                }
            }
        }
    }
	public void BuyNextLocation() {
		
	}
	public void BuyScrollAction () {
		// After a scroll purchase in this opening, further taps do nothing until OnDisable clears
		// the flag.
		if (buyedInLastOPen) {
			return;
		}
		currentScroll.OnBuy (true);
	}

	/// <summary>
	/// Credits each reward flagged on the scroll. The wear item is given only if UpdateInfoScroll
	/// found one when the offer was shown. The popup then hides.
	/// </summary>
	private void OnFinishBuyScroll () {
		bool energy = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.ENERGY) == ActionScrollBehaviour.ActionScrollTypes.ENERGY;
		bool wear = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.WEAR) == ActionScrollBehaviour.ActionScrollTypes.WEAR;
		bool crystals = (currentScroll.type & ActionScrollBehaviour.ActionScrollTypes.CRYSTALS) == ActionScrollBehaviour.ActionScrollTypes.CRYSTALS;

		if (wear) {
			wear = scrollWear != null;
		}
		if (crystals) {
			Singleton<CrystalController>.Instance.AddCrystals(crystalsRandomCount);
		}
		if (wear) {
			Singleton<WearController>.Instance.SetWearAsBoughtAndPutOn(scrollWear as WearBehaviour);
		}
		if (energy) {
			Singleton<EnergyController>.Instance.OnBuyUnlimEnergy(currentScroll.energyDays);
		}
		Hide();
	}

	public void Share () {
		
	}
	
	public static float iOSVersion {
		get {
			float version = -1;
			// Strips the platform prefix and parses what remains. For example, "iPhone OS 9.3"
			// becomes 9.3.
			var s = SystemInfo.operatingSystem.Replace ("iPhone OS ", string.Empty).Trim ();
			version = float.Parse (s);
			return version;
		}
	}
	
	public void RateUs () {
		SocialUtils.RateUs ();
	}
	
	public override void OnHide() {
		if (!aswindows) return;
		base.OnHide();
	}

	/// <summary>
	/// Called through Invoke from Hide. OnHide runs the base hide only for popups opened as
	/// windows.
	/// </summary>
	private void Disable() {
		OnHide();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Opens the popup directly, without going through the base Show. NONE is ignored, and energy
	/// mode is ignored when energy is disabled. aswindows is cleared after ContinueShow, which sets
	/// it to true.
	/// </summary>
	public void ForceShow(DonatType type) {
		if (type == DonatType.NONE) return;
		if (EnergyController.ENERGY_DISABLED && type == DonatType.ENERGY) return;
		SetMode(type);
		ContinueShow();
		if (openSound != AudioTypes.NONE) SoundsController.instance.PlaySoundUI(openSound);
		aswindows = false;
	}	

	public override void OnApplicationPause(bool val) {
		// Acts only when the app is paused, and not while a social window, a scroll offer, an ad,
		// a purchase or the GAMEBY_AD mode is active. Those can pause the app themselves and must
		// find the popup still open when it resumes.
		if (SocialWindowsController.instance.IS_SOCIAL_OPENED) {
			return;
		}
		if (currentMode == DonatType.SCROll_ACTION) {
			return;
		}
		if (!val) {
			return;
		}
		if (InGameAdController.IsADShowing() || BillingController.PurchaseNow ||
		    currentMode == DonatType.GAMEBY_AD) {
			return;
		}

		if (aswindows) {
			base.OnApplicationPause(val);
		} else {
			gameObject.SetActive(false);
		}
	}

	public void FillBillingProducts(Product[] regProductsList) {
		try {
	    	DonatWindowElement element = null;
	    	// An empty list leaves the earlier product list in place, so prices from an earlier
	    	// fill survive.
	    	if (regProductsList == null || regProductsList.Length == 0 || elements == null) return;
	    	billingProducts = regProductsList;
	    	for(int i=0; i < regProductsList.Length; i++){
	    		// Products are matched to elements by store id. A product with no matching element
	    		// is skipped.
	    		element = elements.FirstOrDefault(element1 => element1.item.storeID.Equals(regProductsList[i].definition.id));
	    		if (element != null) {
	    			element.SetBillingInfo(regProductsList[i]);
	    		}
	    	}
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}

	public void FillBillingProducts(List<Purchaser.IAPItemEntry> items){
		try {
			DonatWindowElement element = null;
			if (items == null || items.Count == 0 || elements == null) return;
			SoomlaBillingProducts = items;
			for(int i=0; i < items.Count; i++){
				element = elements.FirstOrDefault(element1 => element1.item.storeID.Equals(items[i].id));
				if(element != null){
					element.SetBillingInfo(items[i]);
				}
			}
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}

	public void FillBillingProducts(List<ASCPayParams> items){
        try {
	        DonatWindowElement element = null;
	        if (items == null || items.Count == 0 || elements == null) return;
	        ASCBillingProducts = items;
	        for (int i = 0; i < items.Count; i++) {
                // Unlike the other overloads, this one pairs entries with elements by position:
                // item 0 goes to element 0, and so on.
                element = elements[i];
                if (element != null) {
                    element.SetBillingInfo(items[i]);
                }
            }
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}

	public void FillBillingProductsTutti() {
		try {
			DonatWindowElement element = null;
			// Reads the list from the TuttiApi singleton and keeps it, even when it is empty, for
			// UpdateInfoScroll to use.
			billingProductsTutti = Singleton<tt.TuttiApi>.Instance.billingProducts;
			if (billingProductsTutti == null || billingProductsTutti.Count == 0) return;
			for (int i = 0; i < billingProductsTutti.Count; i++) {
				element = elements.FirstOrDefault(element1 => element1.item.storeID.Equals(billingProductsTutti[i].storeId));
				if (element != null) {
					element.SetBillingInfo(billingProductsTutti[i]);
				}
			}
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}

	public void FillBillingProductsAmazon () {
	    return;
	}


	/// <summary>
	/// Static entry point for purchase results. It does nothing unless the singleton exists and is
	/// active; a restore, which the pause menu asks for with the shop closed, needs no active one.
	/// A matching scroll is handled first. A matching non-action inventory item finishes its own
	/// purchase. ActionBehaviour items and unknown ids go to SpecialActionsController and
	/// close the popup.
	/// </summary>
	public static void FinishBuy(string storeID, bool withEvent, bool isRestore = false) {
		if (Singleton<DonatPopup>.Instance == null) {
			return;
		}
		// A restore may arrive while the popup is closed. Any other result arriving while the
		// popup is closed is dropped.
		if (!isRestore && !Singleton<DonatPopup>.Instance.gameObject.activeInHierarchy) {
			return;
		}
		if (Singleton<DonatPopup>.Instance.currentScroll != null && Singleton<DonatPopup>.Instance.currentScroll.storeID == storeID) {
			Singleton<DonatPopup>.Instance.OnFinishBuyScroll();
			return;
		}
		
		var item = Singleton<InventoryItemsController>.Instance.GetDonatItems ().FirstOrDefault (item1 => storeID.Equals(item1.storeID));

		// Buying the item stored as the action buyable item records a flag in PlayerPrefs and
		// re-initializes every element, so the shop entries are rebuilt after that purchase.
		if (item != null && item.ItemGUIDString == Singleton<DonatPopup>.Instance._actionBuyableItem.ItemGUIDString) {
			PlayerPrefs.SetInt(BUY_ACTION_GOOD_PLAYERPREF, 1);
			PlayerPrefs.Save();
			for (int i = 0; i < Singleton<DonatPopup>.Instance.items.Length; i++) {
				Singleton<DonatPopup>.Instance.elements[i].Init(Singleton<DonatPopup>.Instance.items[i]);
			}
		}

		if ((item != null) && !(item is ActionBehaviour)) {
			item.FinishBuy (withEvent);
		} else {
			Singleton<SpecialActionsController>.Instance.OnFinish(storeID, withEvent, isRestore);
		    Singleton<DonatPopup>.Instance.Hide();
		}
	}

	/// <summary>
	/// Runs each id through FinishBuy as a restore without events, then empties the caller's list,
	/// so the same ids are not handled twice.
	/// </summary>
	public void FinishRestore (List<string> restoredPurchases) {
		if (restoredPurchases != null) {
			for (int k = 0; k < restoredPurchases.Count; k++) {
				FinishRestore(restoredPurchases[k]);
			}
			restoredPurchases.Clear();
		}
	}
	public void FinishRestore(string id) {
		FinishBuy(id, false, true);
	}

	/// <summary>
	/// Uses the same lookup order as FinishBuy: the current scroll first, then a non-action donat
	/// item. Anything else returns null.
	/// </summary>
	public string GetGuidOfDonatObject(string storeID) {
		if (Singleton<DonatPopup>.Instance.currentScroll != null && Singleton<DonatPopup>.Instance.currentScroll.storeID == storeID) {
			return currentScroll.GuidForObject.ItemGUIDString;
		}
		var item = Singleton<InventoryItemsController>.Instance.GetDonatItems().FirstOrDefault(item1 => storeID.Equals(item1.storeID));
		if ((item != null) && !(item is ActionBehaviour)) {
			return item.ItemGUID.ToString();
		}
		return null;
	}

	public void BuyHelpDev(MoneyHelpBehaviour help) {
		help.OnBuy(true);
	}
	
	public void InitADSlot () {
		// The full game turns off the ad slot entirely. Otherwise the ROLL ad source decides
		// between the available and not-available groups.
		bool enabled = !SpecialActionsController.IsFullGameActive();
		bool available = InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.ROLL);
		foreach (var slot in donatAvailable) slot.SetActive(enabled && available);
		foreach (var slot in donatNotAvailable) slot.SetActive(enabled && !available);
		foreach (var slot in donatNotEnabled) slot.SetActive(!enabled);
	}
	
	/// <summary>
	/// Reports every video result with its Awarded flag. Only a completed view credits crystals,
	/// shows the award screen with a count of 1, and refreshes the ad slots.
	/// </summary>
	private void ResultCallback (bool showResult) {
		Debug.Log (showResult);
		string type = "VIDEO_SHOW";
		Hashtable props = new Hashtable();
		props.Add ("Awarded", showResult);
		GameCenterController.ReportEvent (type, props);
		if (showResult) {
			Singleton<CrystalController>.Instance.OnShowAD();
			InterfaceController.instance.awardScreen.Show(crystalSprite, 1);
			InitADSlot();
		}
		
	}
	public void ShowAsEnergy() {
		ForceShow (DonatType.ENERGY);
	}

	public void ShowAsBuyNextLocation() {
		Show(DonatType.NEXT_LOCATION);
	}

	public void ShowAsInvite() {
		Show(DonatType.SHARING);
	}

	private void InitAsWelcomeBonus () {
		welcomeBonusPrice.text = "-";
		welcomeBonusCrystallsCount.text = action.crystalsCount.ToString();
		// The price stays as the dash when TuttiApi has no product for the action's store id.
		var product = Singleton<tt.TuttiApi>.Instance.billingProducts.Find(x => x.storeId == action.storeID);
		if (product == null) {
			return;
		}
		welcomeBonusPrice.text = product.price;
	}
	public void ShowAsAction(ActionBehaviour action, bool fromSleeping) {
		this.action = action;
		BillingController.instance.FillDonatSettings(this);
		// The popup opens first and the mode is chosen afterwards. So even a fromSleeping call
		// switches from WELCOME_ACTION to ACTION if the action is not a welcome bonus.
		if (fromSleeping) {
			ForceShow(DonatType.WELCOME_ACTION);
		} else {
			ShowWithoutDefault();
		}
		if (action.welcomeBonus) {
			SetMode(DonatType.WELCOME_ACTION);
			InitAsWelcomeBonus();
			return;
		}
		SetMode(DonatType.ACTION);
		switch (action.type) {
		case SPECIAL_ACTION_TYPES.CRYSTAL_WEAR:
			actionWearPanel.SetActive (true);
			actionEnergyPanel.SetActive (false);
			actionWear.sprite = Singleton<SpecialActionsController>.Instance.GetWearForAction().icon;
			actionWear.GetComponent<AspectRatioFitter> ().aspectRatio = (actionWear.sprite.bounds.size.x / actionWear.sprite.bounds.size.y);
			
			break;
		case SPECIAL_ACTION_TYPES.ENERGY:
			actionWearPanel.SetActive (false);
			actionEnergyPanel.SetActive (true);
			break;
		case SPECIAL_ACTION_TYPES.UNLIM_ENERGY_CRYSTALS:
			actionEnergyPanel.SetActive (true);
			actionWearPanel.SetActive (false);
			break;
		case SPECIAL_ACTION_TYPES.ONLY_CRYSTAL:
			actionEnergyPanel.SetActive (false);
			actionWearPanel.SetActive (false);
			break;
		default:
			// Action types not listed above throw after the popup has already opened and switched
			// to ACTION mode.
			throw new ArgumentOutOfRangeException ();
		}
		actionCrystalsCount.text = action.crystalsCount.ToString();
		actionPrice.text = "-";
		var product = Singleton<tt.TuttiApi>.Instance.billingProducts.Find(x => x.storeId == action.storeID);
		if (product == null) {
			return;
		}
		actionPrice.text = product.price;
	}
	
	public void Show(DonatType type) {
		if (type == DonatType.NONE) {
			return;
		}
		Show();
		SetMode (type);
	}

	public void ShowAsCrystal () {
		
		if (DogBehaviour.instance.state == MovementState.Dig) return;
		if (LevelController.ISTutorialStarted()) {
			return;
		}
		// When another window is open, the video mode is opened directly, so the base window flow
		// is bypassed. Otherwise Show opens it in the same mode as a window.
		if (InterfaceController.instance.IsAnyWindowsOpened ()) {
			ForceShow (DonatType.ASCSDK_VIDEO);
		} else {
			Show ();
		}
	}
	public override void Show() {
		if (ItemPanelController.blockAnything) return;

		base.Show();
		aswindows = true;
		// Every plain Show falls back to the video mode. Callers that want a different panel call
		// SetMode afterwards, or use ShowWithoutDefault.
		SetMode(DonatType.ASCSDK_VIDEO);
	}
	public void ShowWithoutDefault() {
		if (ItemPanelController.blockAnything) return;

		base.Show();
		aswindows = true;
	}
	public void ASCSDKShowFreeCrystalvideo() {
        // The video plays, and the popup hides, only when both the ready check and the
        // remaining-views check pass.
        if (ASCSDKManager.Instance.IsCountReadyFreeCrystals() && ASCSDKManager.Instance.IsReadyFreeCrystals()) {
            ASCSDKManager.Instance.ShowFreeCrystalVideo();
            Hide();
        }
	}

	public void BuyAction () {
		// Ignores the tap while the closing animation is still running.
		if (animation.AnimationName == "Out_big" && !animation.state.GetCurrent(0).IsComplete) {
			return;
		}
	    BillingController.instance.BuyItem(action.storeID);
    }

	public void GetDailyBonus () {
		DailyBonusController.instance.OnGetBonus();
		Hide();
	}

	public void GetDoubleDailyBonus () {
		DailyBonusController.instance.TryGetDoubleBonus();
		Hide();
	}

	public void BuyFullGame () {
		BillingController.instance.BuyItem(Singleton<SpecialActionsController>.Instance.FullGameActionBehaviour.storeID);
	}

	public override bool IsPopupCanvasPopup () {
		return false;
	}
// Daily bonus . . . . . . . . . . . . . . . . . . . . .                                                 Daily bonus 
	public DonatType currentMode { get; protected set; }

	/// <summary>
	/// Marks progress cells 0 up to the day combo, with at most 11 cells. For a combo of 2, cells
	/// 0, 1 and 2 get the active sprite. The counter then reaches 3, which exceeds 2, and the loop
	/// stops.
	/// </summary>
	private void UpdatePB() {
		var dayCombo = DailyBonusController.instance.GetDayCombo();
		
		int day = 0;
		
		for (int i = 0; i < 11; i++)
		{
			if (day > dayCombo)
				break;
			
			var img = pbElements[i];
			
			img.sprite = BonusPBACtiveSprite;
			
			day++;
			
		}
	}

	private void UpdateBonusInfo () {
		AbstractItem item = DailyBonusController.instance.GetItem ();
		
		dailyBonusItem.sprite = item.GetIcon();
		dailyBonusItem.GetComponent<AspectRatioFitter>().aspectRatio = (dailyBonusItem.sprite.bounds.size.x / dailyBonusItem.sprite.bounds.size.y);
		// The count badge appears only for crystal or gold rewards, and only when there are more
		// than one.
		dailyBonusCountGO.SetActive(DailyBonusController.instance.GetItemCount() > 1 && (item == Singleton<InventoryItemsController>.Instance.crystalItem || item == Singleton<InventoryItemsController>.Instance.GoldAsGood.useableItem));
		dailyBonusItemCount.text = DailyBonusController.instance.GetItemCount().ToString();

		// The double-reward button appears only when an ad can be shown for the DOUBLE_DAILY_BONUS
		// source.
		dailyBonusDoubleButton.SetActive(InGameAdController.CanShowAD(InGameAdController.AD_SOURCES.DOUBLE_DAILY_BONUS));

		UpdatePB();
		
	}
	/// <summary>
	/// Static, so it is shared by every instance. OnDisable resets it, and BuyScrollAction checks
	/// it.
	/// </summary>
	private static bool buyedInLastOPen = false;
}
