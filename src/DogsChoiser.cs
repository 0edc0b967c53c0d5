/*
 * Drives the main-menu dog picker. Two SkeletonAnimation slots swap roles as one dog slides out
 * and the next slides in, and the name label and action button follow the selected DogAnimation.
 * Arrow buttons and horizontal swipes both go through ClickNextButton, which gets the neighbouring
 * dog from DogsController and starts the slide. The action button starts the game, starts an
 * ad-gated trial, or spends crystals from the database record. blockedClick stays true until Init
 * finishes and during every slide.
 */
using ASCSDK;
using Spine.Unity;
using SmartLocalization.Editor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;
using System;
using Store;

public class DogsChoiser : Singleton<DogsChoiser>
{
	public SkeletonAnimation currentDog;

	public SkeletonAnimation nextDog;

	public Transform centerPosition;

	public Transform rightPosition;

	public Transform leftPosition;

	public LocalizedText dogName;

	public LocalizedText buttonText;

	[SerializeField]
	private Font _fontText;

	[SerializeField]
	private Font _fontPrice;

	[SerializeField]
	private GameObject _priceDogCrystalIcon;

	public DonatPopupMainMenu DonatPopupMainMenuScript;
	private const string NO_PRICE_TEXT = "-";

	public Animation rightButtonAnimation;

	public Animation leftButtonAnimation;

	private DogAnimation currentDogAnimation;

	public DogAnimation CurrentDog
	{
		get { return currentDogAnimation; }
	}

	private Coroutine waitPrice;

	public GameObject bgBlocker;

	/// <summary>
	/// Starts true, so clicks, swipes and StartGame are ignored until Init has run.
	/// </summary>
	private bool blockedClick = true;

	private Vector2 startPosition;

	private float startTime;

	private bool waitPointUp;

	public DogsChoiser()
	{
		Singleton<DogsChoiser>.Instance = this;
	}

	private void Start()
	{
		BillingController.OnChangePurchaisenowProperty += OnChangePurchaisenowProperty;
	}

	private void OnDestroy()
	{
		BillingController.OnChangePurchaisenowProperty -= OnChangePurchaisenowProperty;
	}

	/// <summary>
	/// The blocker is shown while a purchase is in progress. When the purchase ends, the button is
	/// rebuilt so it shows any change in ownership.
	/// </summary>
	private void OnChangePurchaisenowProperty(bool b)
	{
		bgBlocker.SetActive(b);
		if (!b)
		{
			InitButton();
		}
	}

	/// <summary>
	/// Loads each other dog's skeleton data into the currentDog slot in turn, one per frame. The
	/// chosen dog is set last, so it is the one left in place.
	/// </summary>
	public IEnumerator Init()
	{
		currentDogAnimation = DogsController.GetDog();
		foreach (DogAnimation dogAnimation in DogsController.GetDogs())
		{
			if (!(currentDogAnimation == dogAnimation))
			{
				currentDog.skeletonDataAsset = dogAnimation.gameObject.GetComponent<SkeletonAnimation>().skeletonDataAsset;
				currentDog.Initialize(true);
				currentDog.state.SetAnimation(0, "Idle", true);
				yield return null;
			}
		}
		SetDog(currentDogAnimation, currentDog);
		dogName.SetKey(currentDogAnimation.DogName, true);
		InitButton();
		blockedClick = false;
	}

	public void ClickNextButton(bool rightbutton)
	{
		ClickNextButton(rightbutton, true);
	}

	public void ClickNextButton(bool rightbutton, bool withAnim)
	{
		if (blockedClick)
			return;
		if (buttonText.transform.parent.localScale.y < 0.9f)
			return;
		// The flag is inverted because GetNextDog moves backward when its first argument is true.
		// As a result, the right button moves to the next index, and the new dog enters from the
		// left position.
		rightbutton = !rightbutton;
		currentDogAnimation = DogsController.GetNextDog(rightbutton, currentDogAnimation);
		SetDog(currentDogAnimation, nextDog);
		StartCoroutine(ChangeDog(rightbutton));
		if (!withAnim)
			return;

		if (!rightbutton)
		{
			rightButtonAnimation.Play("universalClickButton");
		}
		else
		{
			leftButtonAnimation.Play("universalClickButton");
		}
	}

	public void SetCurrentDog(DogAnimation dogAnimation)
	{
		StartCoroutine(SetCurrentDogCoroutine(dogAnimation));
	}

	private IEnumerator SetCurrentDogCoroutine(DogAnimation dogAnimation)
	{
		// Moves one dog at a time and waits for each slide to finish, until the target dog is
		// centered.
		while (currentDogAnimation != dogAnimation)
		{
			currentDogAnimation = DogsController.GetNextDog(false, currentDogAnimation);
			SetDog(currentDogAnimation, nextDog);
			yield return StartCoroutine(ChangeDog(false));
		}
		yield break;
	}

	private IEnumerator ChangeDog(bool fromRight)
	{
		blockedClick = true;
		Vector3 startPosNewDog = fromRight ? rightPosition.transform.localPosition : leftPosition.localPosition;
		Vector3 endPosCurrentDog = !fromRight ? rightPosition.transform.localPosition : leftPosition.localPosition;
		float t = 0f;
		while (t <= 1f)
		{
			// At 3.5 per unscaled second, a slide lasts about 0.29 seconds and still runs when the
			// time scale is zero.
			t += Time.unscaledDeltaTime * 3.5f;
			nextDog.transform.localPosition = Vector3.Lerp(startPosNewDog, centerPosition.localPosition, t);
			currentDog.transform.localPosition = Vector3.Lerp(centerPosition.localPosition, endPosCurrentDog, t);
			yield return null;
		}
		nextDog.transform.localPosition = centerPosition.localPosition;
		currentDog.transform.localPosition = endPosCurrentDog;
		// After the swap, currentDog is again the centered slot and nextDog is the one pushed to
		// the side, ready for the next change.
		SkeletonAnimation tempDog = nextDog;
		nextDog = currentDog;
		currentDog = tempDog;
		dogName.SetKey(currentDogAnimation.DogName, true);
		InitButton();
		blockedClick = false;
	}

	private void SetDog(DogAnimation dognimation, SkeletonAnimation currentDog)
	{
		currentDog.skeletonDataAsset = dognimation.GetComponent<SkeletonAnimation>().skeletonDataAsset;
		currentDog.Initialize(true);
		currentDog.state.SetAnimation(0, "Idle", true);
		// Each used wear first clears the slots listed in disableIfUsing and then sets its own
		// attachment, so the preview shows the dog in its used wears.
		foreach (WearBehaviour wearBehaviour in Singleton<DogsController>.Instance.usedWears)
		{
			if (wearBehaviour.disableIfUsing != null && wearBehaviour.disableIfUsing.Any())
			{
				for (int i = 0; i < wearBehaviour.disableIfUsing.Length; i++)
				{
					currentDog.skeleton.SetAttachment(wearBehaviour.disableIfUsing[i], null);
				}
			}
			currentDog.skeleton.SetAttachment(wearBehaviour.RealSlot, wearBehaviour.attach);
		}
	}

	private void InitButton()
	{
		// Checks run in this order: owned, trial can be offered, trial already started, and
		// otherwise the crystal price with its icon.
		if (currentDogAnimation.IsAvailableForUse())
		{
			buttonText.SetKey("MainMenu.StartGame", false);
			_priceDogCrystalIcon.SetActive(false);
		}
		else if (TrialManager.Instance.IsTrialAvailable(currentDogAnimation.DogName))
		{
			buttonText.SetKey("MainMenu.TryForFree", false);
			_priceDogCrystalIcon.SetActive(false);
		}
		else if (TrialManager.Instance.IsTrialStarted(currentDogAnimation.DogName))
		{
			buttonText.SetKey("MainMenu.StartGame", false);
			_priceDogCrystalIcon.SetActive(false);
		}
		else
		{
			buttonText.textObject.text = currentDogAnimation.PriceInCrystals.ToString();
			_priceDogCrystalIcon.SetActive(true);
		}
	}

	public string GetPriceText(string id)
	{
		// Until prices are available, returns the placeholder and starts at most one waiting
		// coroutine.
		if (!BillingController.CanGetPrice())
		{
			StartAutoWaitPrice();
			return "-";
		}
		string result = BillingController.GetPrice(id);
		// Spaces become line breaks. Example: "4.99 USD" is shown on two lines.
		result = result.Replace(' ', '\n');
		return result;
	}

	private void StartAutoWaitPrice()
	{
		if (waitPrice != null)
		{
			return;
		}
		waitPrice = StartCoroutine(WaitPrice());
	}

	private IEnumerator WaitPrice()
	{
		while (!BillingController.CanGetPrice())
		{
			yield return null;
		}
		// While a slide is running, the button is left alone, because ChangeDog rebuilds it when
		// the slide ends.
		if (blockedClick)
		{
			yield break;
		}
		InitButton();
	}

	public void StartGame()
	{
		if (blockedClick)
		{
			return;
		}
		if (!currentDogAnimation.IsAvailableForUse())
		{
			// A trial dog is played only after the ad reports success. StartTrial is called on
			// every successful ad, whether the trial is new or already started.
			if (TrialManager.Instance.IsTrialAvailable(currentDogAnimation.DogName) || TrialManager.Instance.IsTrialStarted(currentDogAnimation.DogName))
			{
				InGameAdController.ShowAd(delegate(bool b)
				{
					if (b)
					{
						TrialManager.Instance.StartTrial(currentDogAnimation.DogName);
						Singleton<DogsController>.Instance.SetChoisedDog(currentDogAnimation);
						Singleton<MainMenuWindow>.Instance.StartLoad();
					}
				}, InGameAdController.AD_SOURCES.TRIAL_DOG);
				return;
			}
			else
			{
				// Example: with 500 crystals and a price of 300, the balance drops to 200, the dog
				// is recorded as bought and the button changes to start game. The game itself does
				// not start.
				if (GetCrystals() >= currentDogAnimation.PriceInCrystals)
				{
					AddCrystals(-currentDogAnimation.PriceInCrystals);
					DogsController.RegisterItemBuy(currentDogAnimation);
					InitButton();
				}
				else
				{
					DonatPopupMainMenuScript.Show();
				}
				return;
			}
		}
		Singleton<DogsController>.Instance.SetChoisedDog(currentDogAnimation);
		Singleton<MainMenuWindow>.Instance.StartLoad();
	}

	private int TouchCounts()
	{
		return Input.touches.Length;
	}

	private bool IsTouchEnded()
	{
		return TouchCounts() > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}

	private bool IsTouchStarted()
	{
		return Input.GetTouch(0).phase == TouchPhase.Began;
	}

	private Vector2 GetTouchPos()
	{
		return Input.GetTouch(0).position;
	}

	private void Update()
	{
		if (blockedClick || Singleton<MainMenuWindow>.Instance.waitCloseTrigger)
			return;

		if (waitPointUp && IsTouchEnded())
		{
			if (Input.touchCount > 0)
			{
				if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
				{
					return;
				}
			}
			Vector2 touchPos = GetTouchPos();
			Vector2 vector = touchPos - startPosition;
			waitPointUp = false;
			// A swipe counts only if it began off the UI and moved horizontally more than a fifth
			// of the screen width, e.g. 216 pixels on a 1080-wide screen. Swiping left shows the
			// next dog.
			if (Mathf.Abs(vector.x) > (float)Screen.width / 5f)
			{
				ClickNextButton((double)vector.x < 0.0, false);
			}
		}
		if (TouchCounts() > 0 && IsTouchStarted())
		{
			if (Input.touchCount > 0)
			{
				if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
				{
					return;
				}
			}
			startPosition = GetTouchPos();
			startTime = Time.time;
			waitPointUp = true;
		}
	}

	private void AddCrystals(int crystals)
	{
		// If there is no stored crystal record, the balance starts from
		// CrystalController.DefaultValue and the record is created when saved.
		DBParametrData dBParametrData = Singleton<DBController>.Instance.GetParamData(100, 0);
		if (dBParametrData == null)
		{
			dBParametrData = new DBParametrData(100, 0);
			dBParametrData.IntValue = CrystalController.DefaultValue;
		}
		dBParametrData.IntValue += crystals;
		Singleton<DBController>.Instance.AddObject(dBParametrData, false);
	}

	private int GetCrystals()
	{
		DBParametrData dBParametrData = Singleton<DBController>.Instance.GetParamData(100, 0);
		if (dBParametrData == null)
		{
			return CrystalController.DefaultValue;
		}
		return dBParametrData.IntValue;
	}
}
