using ASCSDK;
using Spine;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Per-dog prefab data: Spine effect anchors, sounds and idle entries. Price and ownership come
/// from DogsController, and a dog flagged defaultAnim always counts as owned.
/// </summary>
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

    public string GetGuid()
	{
		// The GuidForObject lookup is cached on first call; a prefab without that component throws
		// on the return line.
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
}
