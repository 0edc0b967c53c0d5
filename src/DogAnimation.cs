/*
 * Holds the settings for one dog prefab: scene anchors, jet and sleep objects, sound clips, idle
 * animations, crystal price and the version and date gates for trials. DogsController answers
 * whether the dog is owned and records a purchase by the dog's GUID.
 */
using System;
using ASCSDK;
using Spine;
using UnityEngine;
using Spine.Unity;

public class DogAnimation : AbstractItem, IBuyAble
{
	public GameObject sleepAnimLeft;

	public GameObject sleepAnimRight;

	public GameObject leftJet;

	public GameObject rightJet;

	public Transform digDustSidePositionRight;

	public Transform digDustSidePositionLeft;

	public Transform digDustDownPosition;

	public Transform FoodPos;

	public Transform SoupPos;

	public bool defaultAnim;

	public string DogName;

	public int PriceInCrystals;

	public bool PiAnimationOverride;

	public IdleAnimationEntry PiAnimation;

	public AudioClip PiIdleSound;
    [Header("Звуки")]
    public AudioClip[] soundDeath;

    public AudioClip soundDontdig;

    public AudioClip soundDontdigDown;

    public AudioClip soundEatStart;

    public AudioClip soundEatIdle;

    public AudioClip soundEatEnd;

    public AudioClip[] fearIdle;

    public AudioClip[] scentIdle;

    public AudioClip[] sleepIdle;

    public IdleAnimationEntry[] IdleAnimations;
    public bool AccRun;

    /// <summary>
    /// Looks up the GuidForObject component on the first call and keeps it in guid for later calls.
    /// </summary>
    public string GetGuid()
	{
		if (guid == null)
		{
			guid = GetComponent<GuidForObject>();
		}
		return guid.ItemGUIDString;
	}

	public bool IsAvailableForUse()
	{
		return Singleton<DogsController>.Instance.IsBought(this);
	}

	/// <summary>
	/// The first app version, and the date, from which the dog may be offered on trial.
	/// </summary>
	public long DogMinVersion;

	public string DogMinVersionDate;

	public DateTime DogMinVersionDateTime
	{
		// An empty date gives DateTime.MinValue, so the date check in IsTrialAvailable passes. Any
		// other string is parsed with DateTime.Parse under the current culture.
		get { return string.IsNullOrEmpty(DogMinVersionDate) ? DateTime.MinValue : DateTime.Parse(DogMinVersionDate); }
	}

	public bool IsCanPurchase()
	{
		// The default dog, and any dog priced at zero or less, cannot be bought.
		return !defaultAnim && PriceInCrystals > 0;
	}

	public bool IsTrialAvailable()
	{
		// Example: a buyable dog with DogMinVersion 120 is offered on trial only when the app
		// version is 120 or more and the unbiased UTC time is past its date.
		return IsCanPurchase() && CommonOld.GetCurrentAppVersion() >= DogMinVersion && UnbiasedTime.UtcNow() > DogMinVersionDateTime;
	}

	public void OnBuy(bool b)
	{
		DogsController.RegisterItemBuy(this);
	}

	public override Sprite GetIcon()
	{
		return GetComponentInChildren<SpriteRenderer>().sprite;
	}

	/// <summary>
	/// A dog is chosen in the main menu, never used from the bag.
	/// </summary>
	public override bool ClickFromPanel()
	{
		return false;
	}
}
