/*
 * Tracks portal parts for the current main level in three lists: spawned items lying in the field
 * (createdParts), parts picked up but not placed (partsInBag), and parts placed on the portal
 * stand (collectedParts). Load rebuilds these lists from the level's stored parameter data and
 * shows the matching ground part objects. Collecting, spawning and placing set a dirty flag, and
 * Save checks it before writing the bag and placed lists back. Triggers call OnTrigger, which
 * either runs the placing coroutine or, once every part is placed, moves to the next location or
 * shows the end-game popup. Many branches change behaviour by the game version from DBController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ExEvent;
using UnityEngine;

public class PortalController : Singleton<PortalController>
{
	private const string PUSH_PORTAL_PART_PREFIX = "push_portal_prefix_";
	/// <summary>
	/// GUIDs of placed parts. Comparing their count with partsPrefabs or PartsOnGround decides
	/// whether the portal is full.
	/// </summary>
	private List<string> collectedParts;

	/// <summary>
	/// Spawned part items in the field. CreatePart and SpawnFreeItem add to it, and CollectPart
	/// removes from it.
	/// </summary>
	private List<ItemBehaviour> createdParts;

	/// <summary>
	/// GUIDs picked up but not yet placed. The placing coroutine drains this list front first into
	/// collectedParts.
	/// </summary>
	private List<string> partsInBag;

	public Animation animation;
	public ParticleSystem startParticles1;
	public ParticleSystem startParticles2;
	public PortalCloudBehaviour portalCloudBehaviour;
	public RollAwardScreen AwardScreen;

	/// <summary>
	/// Stops SetOnGroundPartsCoroutine from running twice at once. It is set when a run starts and
	/// cleared on the paths where a run finishes.
	/// </summary>
	bool animateOnGroundPart;

	public ProgressBarController portalPB;
	/// <summary>
	/// Set while the placing loop runs. OnTrigger will not start another run while this is set.
	/// </summary>
	private bool settingOnGroundNow;

    [SerializeField]
    private Animation _sticker;
    [SerializeField]
    private Animation _sticker2277;
    private Coroutine coroutine;

    public OnGroundCharacterController man;

    private bool loaded;
    private DBParametrData paramData;
    /// <summary>
    /// Dirty flag. Save writes nothing unless this is set, and clears it before writing.
    /// </summary>
    private bool save;
    private DBDataPortal data;

    public PortalController()
	{
		Singleton<PortalController>.Instance = this;
    }

    /// <summary>
    /// Below game version 2277 the first sticker animation is used, otherwise the second one.
    /// </summary>
    public Animation sticker
    {
        get
        {
            return Singleton<DBController>.Instance.GetGameVersion() < 2277 ? _sticker : _sticker2277;
        }
    }

	/// <summary>
	/// Adds the item's GUID to the bag, drops the item from createdParts, marks the data dirty and
	/// shows the award screen with the item's sprite and an amount of 1.
	/// </summary>
	public void CollectPart(ItemBehaviour part)
	{
		save = true;
		partsInBag.Add(part.ItemGUIDString);
		createdParts.Remove(part);

		AwardScreen.Show(part.SpriteRenderer.sprite, 1);
	}

	/// <summary>
	/// Bagged parts come first. If any are in the bag and no placing run is active, placing starts.
	/// Otherwise it advances only when every part is placed: the end-game popup if there is no next
	/// location, the location choice window from version 2256, or a direct move to the next
	/// location below it.
	/// </summary>
	public void OnTrigger()
	{
		if (partsInBag.Any() && !settingOnGroundNow)
		{
			coroutine = StartCoroutine(SetOnGroundPartsCoroutine());
		}
		else if (AllPartsCollected())
		{
			if (!LevelController.currentLevelData.IsHaveNextLocation())
			{
				Singleton<DonatPopup>.Instance.Show(DonatType.END_GAME);
			}
            else if (Singleton<DBController>.Instance.GetGameVersion() >= 2256)
            {
                Singleton<LocationChoiseWindow>.Instance.Show();
            }
            else
			{
				Singleton<LevelController>.Instance.GoToNextLocation();
            }
        }
	}

	/// <summary>
	/// Does nothing until placed plus bagged parts cover every ground slot. It then wakes the
	/// sleeper, stops the dog, and hides the touch circle and the main shadow. Finally it hands the
	/// camera zoom the placing coroutine and a callback that restores the dog, the circle and the
	/// shadow.
	/// </summary>
	public void ShowFullPortal()
	{
		Debug.Log (
			"ShowFullPortal: " 
			+ this.collectedParts.Count 
			+ ":" 
			+ this.partsInBag.Count 
			+ ":" 
			+ Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length
			);
		if (this.collectedParts.Count + this.partsInBag.Count < Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length) {
			return;
		}

		if (Singleton<SleepController>.Instance.IsSleeping) {
			Singleton<SleepController>.Instance.WakeUp ();
		}
		DogBehaviour.instance.JustStopDog ();
		DogBehaviour.instance.SetTutorialIgnore (true);
		TouchBehaviour.Instance.HideCircle ();
		// First throws if no registered place has type PORTAL_CLOUD.
		var position = Singleton<TopObjectRegistrator>.Instance.places.First (p => p.type == TopObjectTypes.PORTAL_CLOUD).transform.position;
		float getDistance = Mathf.Abs ((position - DogBehaviour.DOG_POS_IN_CURRENT_FRAME).x) / 2;
		getDistance = 0.75f;
		// The zoom target lies 0.75 units from the cloud on the dog's side. For example, a cloud
		// at x=5 with the dog at x=2 gives 4.25, and with the dog at x=8 gives 5.75.
		if (position.x > DogBehaviour.DOG_POS_IN_CURRENT_FRAME.x) {
			getDistance = position.x - getDistance;
		} else {
			getDistance += position.x ;
		}
		Singleton<LightController>.Instance.VisibleMainShadow (false);
		Singleton<TutorialSceneCameraScaler>.Instance.StartZoom (
			getDistance
			, SetOnGroundPartsCoroutine ()
			, () => {
				DogBehaviour.instance.SetTutorialIgnore (false);
				TouchBehaviour.Instance.ShowCircle ();
				Singleton<LightController>.Instance.VisibleMainShadow (true);
			});
	}

    /// <summary>
    /// Acts only after PortalTrigger has fired. When every part is placed it advances the location,
    /// or does nothing on the last location. Otherwise it starts the placing coroutine, which
    /// guards itself against a second run.
    /// </summary>
    public void SetPartsForce()
	{
		if (!PortalTrigger.Triggered)
		{
			return;
		}

		if (AllPartsCollected())
		{
			if (LevelController.currentLevelData.IsHaveNextLocation())
			{
				if (Singleton<DBController>.Instance.GetGameVersion() >= 2256)
				{
					Singleton<LocationChoiseWindow>.Instance.Show();
				}
				else
				{
					Singleton<LevelController>.Instance.GoToNextLocation();
				}
			}
			return;
		}

		StartCoroutine(SetOnGroundPartsCoroutine());
	}

    /// <summary>
    /// Moves every bagged part into collectedParts one at a time. When the stand is visible, each
    /// part shows its ground slot, plays a sound and waits 0.3 s. When the stand is hidden, the
    /// parts only move between lists, with no display and no wait. Afterward it hides the sticker.
    /// On a full set it may show comics 4, and below version 2277 it notifies the portal cloud.
    /// </summary>
    IEnumerator SetOnGroundPartsCoroutine()
	{
		if (animateOnGroundPart) {
			yield break;
		}
		animateOnGroundPart = true;
		// Captured before the list changes: true only when nothing has been placed yet.
		bool showFirstPartComics = !this.collectedParts.Any();

        settingOnGroundNow = true;
		bool comicsIsShowed = false;

        
		// A first placement in main level 0 or below, with no "comics_3" key saved, shows comics 2
		// before anything is placed.
		if (showFirstPartComics && !PlayerPrefs.HasKey("comics_3") && LevelController.currentMainLevel <= 0)
		{
			comicsIsShowed = true;
			ComicsController.instance.ShowComics(2);
			ComicsBehaviour.checkPortal = true;
		}

		// The stand shows below version 2277. From 2277 on it shows only when placed plus bagged
		// parts fill every ground slot.
		bool visibleStand =
			Singleton<DBController>.Instance.GetGameVersion() < 2277
			||
			this.collectedParts.Count + this.partsInBag.Count == Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length;
		
		if (comicsIsShowed && visibleStand) {
			// This stops every coroutine on this component, including this one, so the flag must
			// be cleared here.
			StopAllCoroutines ();
			animateOnGroundPart = false;
			yield break;
		}
        if (Singleton<DBController>.Instance.GetGameVersion() >= 2277 && visibleStand)
		{
			// From 2277 on, a full set replays every part. For example, with 1 placed and 3 bagged
			// on 4 slots, the bag becomes those 3 followed by the placed one, and all 4 are placed
			// again.
			partsInBag.AddRange(collectedParts);
			collectedParts.Clear ();
		}
		while (partsInBag.Any())
		{
			var part = partsInBag[0];
			partsInBag.RemoveAt(0);
			collectedParts.Add(part);

			if (visibleStand) {

				// The ground slot index is the GUID's position in partsPrefabs, so PartsOnGround
				// must follow the same order.
				Singleton<LevelPortalBehaviour>.Instance.PartsOnGround[
					LevelController.currentLevelData.partsPrefabs
					.FindIndex(behaviour => behaviour.ItemGUIDString.Equals(part))].SetActive(true);
				
				SoundsController.instance.PlaySoundSecondary(AudioTypes.PORTAL_DETAIL_PLACE);

				// The clip, particles, reward sound and happy pose start only when the clip is not
				// already playing. Parts placed during the clip add only the place sound.
				if (!animation.isPlaying) {
					animation.Play("SetPartOfTeleportAnim");
					startParticles1.Clear (true);
					startParticles2.Clear (true);
					startParticles1.Play ();
					startParticles2.Play ();
					SoundsController.instance.PlaySoundUI (AudioTypes.GET_REWARD, 0.0f);
					man.anim.AnimationName = "Happy";
				}

				yield return new WaitForSeconds (0.3f);
			}
		}
		settingOnGroundNow = false;
		sticker.gameObject.SetActive (false);
		yield return new WaitForSeconds (0.5f);

		// On a full set, version 2277 and later wait 3 more seconds. Level 0 then shows comics 4
		// if the full portal sprite is not yet active.
		if (collectedParts.Count + partsInBag.Count == Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length) {
			if (Singleton<DBController>.Instance.GetGameVersion() >= 2277) {
				yield return new WaitForSeconds (3.0f);
			}
			if (!Singleton<LevelPortalBehaviour>.Instance.fullPortalSprite.activeInHierarchy && LevelController.currentLevel == 0)
			{
				ComicsController.instance.ShowComics(4);
				ComicsBehaviour.checkPortal = true;
			}

		}
		if (Singleton<DBController>.Instance.GetGameVersion() < 2277) {
			portalCloudBehaviour.OnSetParts ();
		}
        save = true;
        animateOnGroundPart = false;
    }

	/// <summary>
	/// Switches the portal to its full look only when the portal behaviour exists, the portal is
	/// not already full, a next location exists, and every prefab's part is placed. It turns the
	/// partsPrefabs objects off, turns the full effects and sprite on, and hides the incomplete
	/// place.
	/// </summary>
	public void EnablePortalEffect()
	{
		if (Singleton<LevelPortalBehaviour>.Instance == null)
		{
			return;
		}

		if (Singleton<LevelPortalBehaviour>.Instance.fullPortalSprite.activeInHierarchy)
		{
			return;
		}

		if (!LevelController.currentLevelData.IsHaveNextLocation())
		{
			return;
		}

		if (collectedParts.Count != LevelController.currentLevelData.partsPrefabs.Count)
		{
			return;
		}

		LevelController.currentLevelData.partsPrefabs.ForEach(behaviour => { behaviour.gameObject.SetActive(false); });

		foreach (GameObject portalEffect in Singleton<LevelPortalBehaviour>.Instance.fullPortalEffects)
		{
			portalEffect.SetActive(true);
		}
		Singleton<LevelPortalBehaviour>.Instance.fullPortalSprite.SetActive(true);
		Singleton<LevelPortalBehaviour>.Instance.notFullPortalPlace.SetActive(false);
	}

	/// <summary>
	/// Load replays this for each saved spawned GUID. The copy is registered in createdParts but
	/// not positioned.
	/// </summary>
	public void CreatePart(string guid)
	{
		// An unknown GUID makes no part.
		var prefab = LevelController.currentLevelData.partsPrefabs.FirstOrDefault(behaviour => behaviour.ItemGUIDString.Equals(guid));
		if (prefab == null)
		{
			return;
		}
		var part = Instantiate(prefab.gameObject);
		if (part != null)
		{
			createdParts.Add(part.GetComponent<ItemBehaviour>());
			save = true;
		}
	}

	/// <summary>
	/// Pairs with the removal in OnDisable so the handler does not stay attached after the object
	/// is disabled.
	/// </summary>
	void OnEnable()
	{
		LoadingScreen.OnLevelLoad += OnLevelLoad;
	}

	private void OnLevelLoad()
	{
	}

	void OnDisable()
	{
		LoadingScreen.OnLevelLoad -= OnLevelLoad;
	}

	/// <summary>
	/// The next part index is placed plus bagged, counted in the main level's prefabs. For example,
	/// 2 placed and 1 bagged spawn partsPrefabs[3] at the given position.
	/// </summary>
	public GameObject CreateNextPart(Vector2 pos)
	{
		save= true;
		return SpawnFreeItem(LevelController.currentMainLevelData.partsPrefabs[collectedParts.Count + partsInBag.Count].gameObject, pos).gameObject;
	}

	/// <summary>
	/// Loads state first. Additive locations and a running tutorial then skip caching the portal
	/// cloud behaviour and the ground character.
	/// </summary>
	[ExEventHandler(typeof(ApplicationEvents.OnLoad))]
	public void OnLoad(ApplicationEvents.OnLoad e)
	{
		Load();

		if (LevelController.currentLevelData.IsAdditiveLocation || LevelController.ISTutorialStarted())
		{
			return;
		}

		var portalCloudGo = Singleton<BackgroundController>.Instance.GetTopObject(TopObjectTypes.PORTAL_CLOUD);
		if (portalCloudGo != null)
		{
			portalCloudBehaviour = portalCloudGo.GetComponent<PortalCloudBehaviour>();
		}

		man = Singleton<OnGroundCharacterController>.Instance;
	}

	/// <summary>
	/// Reads parameter 4900 for the current main level. If it is absent, a new parameter gets fresh
	/// data and empty lists. Otherwise the lists are restored, and CreatePart respawns each saved
	/// field part. Every ground slot is hidden first, then placed parts are shown again under the
	/// version rule below.
	/// </summary>
	public void Load()
	{
		paramData = Singleton<DBController>.Instance.GetParamData(4900, LevelController.currentMainLevel);
		if (paramData == null)
		{
			paramData = new DBParametrData(4900, LevelController.currentMainLevel);
			data = null;
		}
		else
		{
			data = (DBDataPortal)paramData.ObjectValue;
		}

		if (Singleton<LevelPortalBehaviour>.Instance != null)
		{
			Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.ToList().ForEach(o => { o.SetActive(false); });
		}

		if (data == null)
		{
			data = new DBDataPortal();
			createdParts = new List<ItemBehaviour>();
			collectedParts = new List<string>();
			partsInBag = new List<string>();
			paramData.SetObjectContinedObject(data, typeof(DBDataPortal).ToString());
		}
		else
		{
			if (data.CREATED_PARTS_PARAM_ID != null)
			{
				createdParts = new List<ItemBehaviour>();
				data.CREATED_PARTS_PARAM_ID.ToList().ForEach(CreatePart);
			}
			else
			{
				createdParts = new List<ItemBehaviour>();
			}

			if (data.COLLECTED_PARTS_PARAM_ID != null)
			{
				collectedParts = data.COLLECTED_PARTS_PARAM_ID.ToList();
			}
			else
			{
				collectedParts = new List<string>();
			}
			// Ground slots reflect placed parts below version 2277, or from 2277 on only once
			// every prefab is placed.
			if (
				Singleton<DBController>.Instance.GetGameVersion() < 2277
				||
				collectedParts.Count == LevelController.currentLevelData.partsPrefabs.Count
			) {
				if (Singleton<LevelPortalBehaviour>.Instance != null &&
				    !LevelController.currentLevelData.IsAdditiveLocation) {
					if (!collectedParts.Any ()) {
						Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.ToList ().ForEach (o => {
							o.SetActive (false);
						});
					} else {
						// Slot i is shown only if partsPrefabs[i]'s GUID is among the placed
						// parts.
						for (var i = 0; i < Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length; ++i) {
							Singleton<LevelPortalBehaviour>.Instance.PartsOnGround [i].gameObject.SetActive (
								collectedParts.Contains (LevelController.currentLevelData.partsPrefabs [i].ItemGUIDString)
							);
						}
					}
				}
			}

			if (data.PARTS_IN_BAG_PARAM_ID != null)
			{
				partsInBag = data.PARTS_IN_BAG_PARAM_ID.ToList();
			}
			else
			{
				partsInBag = new List<string>();
			}

			if (partsInBag.Any())
			{
				EnableSticker();
			}
		}

		// The full portal look needs an empty bag and every prefab placed. Zero prefabs never
		// qualifies.
		if (!partsInBag.Any() && (collectedParts.Count == LevelController.currentLevelData.partsPrefabs.Count) && collectedParts.Count > 0 )
		{
			EnablePortalEffect();
		}

		loaded = true;
	}

	/// <summary>
	/// Places the copy at the position, parents it under ItemsInField, calls
	/// SetIsContainedFalse(true, false), registers it in createdParts, activates it and marks the
	/// data dirty.
	/// </summary>
	private ItemBehaviour SpawnFreeItem(GameObject prefab, Vector2 position)
	{
		if (prefab == null)
		{
			Debug.LogWarning("Prefab not found.");
			return null;
		}
		var go = Instantiate(prefab);
		go.transform.position = position;
		go.transform.parent = Singleton<ItemsController>.Instance.ItemsInField;
		var beh = go.GetComponent<ItemBehaviour>();
		beh.SetIsContainedFalse(true, false);
		createdParts.Add(beh);
		go.SetActive(true);
		save = true;

		return beh;
	}

	/// <summary>
	/// Writes the placed and bagged GUID arrays into the data and hands the parameter to
	/// DBController.AddObject. createdParts is not written here.
	/// </summary>
	public void Save()
	{
		if (!save)
		{
			return;
		}
		save = false;

		if (paramData == null)
		{
			paramData = new DBParametrData(4900, LevelController.currentMainLevel);
		}

		// A parameter holding no object resets all three lists and hides the ground slots before
		// the write. The arrays saved below then come out empty.
		if (paramData.ObjectValue == null)
		{
			createdParts = new List<ItemBehaviour>();
			collectedParts= new List<string>();
			partsInBag = new List<string>();
			if (Singleton<LevelPortalBehaviour>.Instance != null)
			{
				Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.ToList().ForEach(o => { o.SetActive(false); });
			}
			paramData.SetObjectContinedObject(data, typeof(DBDataPortal).ToString());
		}

		if (data == null)
		{
			data = new DBDataPortal();
		}

		if (collectedParts == null)
		{
			collectedParts = new List<string>();
		}

		if (partsInBag == null)
		{
			partsInBag = new List<string>();
		}

		data.COLLECTED_PARTS_PARAM_ID = collectedParts.ToArray();
		data.PARTS_IN_BAG_PARAM_ID = partsInBag.ToArray();
		paramData.SetObjectContinedObject(data, typeof(DBDataPortal).ToString());
		Singleton<DBController>.Instance.AddObject(paramData, false);
	}

	public void EnableSticker()
	{
        sticker.gameObject.SetActive(true);
        // Sample applies the animation's current pose at once.
        sticker.Sample();    
    }

    public bool PartWasDigged()
	{
		return partsInBag.Any() || collectedParts.Any();
	}

	/// <summary>
	/// Compares against the prefab count. Zero placed parts never counts as all collected.
	/// </summary>
	public bool AllPartsCollected()
	{
		return collectedParts.Count == LevelController.currentLevelData.partsPrefabs.Count && collectedParts.Count > 0;
	}

	/// <summary>
	/// Compares placed plus bagged against the ground slot count, not the prefab count.
	/// </summary>
	public bool AllPartsHave()
	{
		return collectedParts.Count + partsInBag.Count == Singleton<LevelPortalBehaviour>.Instance.PartsOnGround.Length;
	}

	public bool IsHavePartsInBag()
	{
	    if (partsInBag == null)
	        return false;
		return partsInBag.Any();
	}

	/// <summary>
	/// Adds GUIDs to the bag from partsPrefabs, starting at index placed plus bagged. Once that
	/// index passes the end, the exception is swallowed and additions stop. It then marks the data
	/// dirty and shows the sticker without sampling it.
	/// </summary>
	public void GetFullPortal()
	{
		var needAdd = 10 - collectedParts.Count + partsInBag.Count;
		try
		{
			for (int i = 0; i < needAdd; i++)
			{
				partsInBag.Add(LevelController.currentLevelData.partsPrefabs[collectedParts.Count + partsInBag.Count].ItemGUIDString);
			}
		}
		catch (Exception)
		{
		}

		save = true;
		sticker.gameObject.SetActive(true);
	}

	/// <summary>
	/// Adds the next part's GUID to the bag. If none is left, the exception is swallowed and
	/// nothing is added, but the dirty flag and the sticker are still set.
	/// </summary>
	public void GetOnePartPortal()
	{
		var needAdd = 1;

		try
		{
			for (int i = 0; i < needAdd; i++)
			{
				partsInBag.Add(LevelController.currentLevelData.partsPrefabs[collectedParts.Count + partsInBag.Count].ItemGUIDString);
			}
		}
		catch (Exception)
		{
		}

		save = true;
		sticker.gameObject.SetActive(true);
	}

	public bool HaveSettedParts()
	{
		return collectedParts != null && collectedParts.Any();
	}

	/// <summary>
	/// When the controller exists, no tutorial runs, and the level is the one before the current
	/// main level's next location index, the live placed list is checked. Otherwise the stored
	/// parameter decides. A missing parameter gives false, and only exactly 10 stored placed GUIDs
	/// give true.
	/// </summary>
	public static bool CheckFullPortal(int level)
	{
		if (Singleton<PortalController>.Instance != null
		    && !LevelController.ISTutorialStarted()
		    && LevelController.currentMainLevelData.nextLocation.index - 1 == level
		   )
		{
			return Singleton<PortalController>.Instance.collectedParts.Count ==
				   LevelController.currentLevelData.partsPrefabs.Count;
		}

		var param = Singleton<DBController>.Instance.GetParamData(4900, level);
		if (param == null)
		{
			return false;
		}

		var data = (DBDataPortal)param.ObjectValue;
		var collected = data.COLLECTED_PARTS_PARAM_ID.ToList();
		if (collected.Count == 10)
		{
			return true;
		}

		return false;
	}

	public bool CheckCollectedPart(string itemId)
	{
		return this.collectedParts.Contains(itemId);
	}

	/// <summary>
	/// PlayerPrefs keys mark parts already reported. For example, main level 3 and GUID "abc" give
	/// "push_portal_prefix_3_abc". With allParts, it returns placed and bagged parts not yet
	/// marked, marks them and saves prefs, so a GUID in both lists is returned once. Without it, it
	/// returns only bagged parts that are already marked.
	/// </summary>
	public List<string> GetPartsInBag(bool allParts)
	{
		var result = new List<string>();
		var keyPrefix = PUSH_PORTAL_PART_PREFIX + LevelController.currentMainLevel + "_";
		if (allParts)
		{
			foreach (var part in this.collectedParts)
			{
				if (!PlayerPrefs.HasKey(keyPrefix + part))
				{
					result.Add(part);
					PlayerPrefs.SetInt(keyPrefix + part, 1);
				}
			}
			foreach (var part in this.partsInBag)
			{
				if (!PlayerPrefs.HasKey(keyPrefix + part))
				{
					result.Add(part);
					PlayerPrefs.SetInt(keyPrefix + part, 1);
				}
			}
			PlayerPrefs.Save();
		}
		else {
			foreach (var part in this.partsInBag)
			{
				if (PlayerPrefs.HasKey(keyPrefix + part))
				{
					result.Add(part);
				}
			}
		}
		return result;
    }
}
