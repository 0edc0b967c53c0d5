/*
 * Base component for usable items, holding localization keys, per-store IDs and lazily cached
 * sibling components (BuyAbleItem, GuidForObject). Getting an item tries to put it in an inventory
 * slot. When no slot is free, the item is spawned in the world by its GUID, next to the dog, the
 * roll place or a given position. CanClick blocks every item except EnergyBehaviour while the
 * player sleeps.
 */
using System;
using ASCTools;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public abstract class AbstractItem : MonoBehaviour
{
	[HideInInspector]
	private DBDataUseableItem _data;
	public string Name;
	public int level;
	public int sortingOrder;
	public string Descr;
	public bool IsConsumable;
	public string storeIDIos;
	public string storeIDAndroid;
	public string storeIDAsc;
	public string storeIDTutti;
	public string storeIDAmazon;
	public string storeIDFarsi;
	public AbstractItem saleSourceObject;
	public Vector3 scaleInChest = new Vector3(90, 90);
	private BuyAbleItem buyAbleItem;
	public bool countableItem;
	public string title;
	public bool canUseOnGround;
	protected GuidForObject guid;
	/// <summary>
	/// Stays true until the first BuyAbleItem lookup, so a missing component is cached as null
	/// instead of triggering a new GetComponent call each time.
	/// </summary>
	private bool buyableInit = true;

	public abstract Sprite GetIcon();

	public abstract bool ClickFromPanel();

	public DBDataUseableItem data
	{
		get { return _data; }
		set { _data = value; }
	}

	public virtual string GetName()
	{
		return LanguageManager.Instance.GetTextValue(Name);
	}

	public string ItemGUIDString
	{
		get { return GuidForObject.ItemGUIDString; }
	}


	public virtual string GetDescr()
	{
		// Falls back to a key derived from Name, e.g. "Item.Name.Bone" becomes "Item.Descr.Bone";
		// unlike GetName, the result is not localized here.
		return string.IsNullOrEmpty(Descr) ? Name.Replace(".Name.", ".Descr.") : Descr;
	}

	public string storeID
	{
		// Only the storeIDAsc field is read here.
		get { return storeIDAsc; }
	}


	public bool IsBuyable()
	{
		if (buyableInit)
		{
			buyableInit = false;
			buyAbleItem = buyAbleItem = GetComponent<BuyAbleItem>();
		}

		// UnityEngine.Object converts implicitly to bool, so this is true only when a BuyAbleItem
		// sits on the same GameObject.
		return buyAbleItem;
	}

	public BuyAbleItem GetBuyAbleParams()
	{
		if (buyableInit)
		{
			buyableInit = false;
			buyAbleItem = buyAbleItem = GetComponent<BuyAbleItem>();
		}

		return buyAbleItem;
	}

	public Guid ItemGUID
	{
		get { return GuidForObject.ItemGUID; }
	}

	public GuidForObject GuidForObject
	{
		get
		{
			if (guid == null)
			{
				guid = GetComponent<GuidForObject>();
			}

			return guid;
		}
	}


	public virtual void OnBuy(bool b)
	{
		try
		{
			InventoryItemsController.Instance.SetItemToSlot(this, b, -1);
		}
		catch (NotEnoughEmptySlotsException)
		{
			Vector3 dogPos = DogBehaviour.instance.rigidbody2D.position;
			ItemsController.Instance.SpawnFreeUseableItems(ItemGUID.ToString(), dogPos.x, dogPos.y);
		}
	}

	public virtual void OnGetByRoll(int count, bool sound, Vector2? overridePos = null)
	{
		SoundsController.instance.PlaySoundUI(AudioTypes.OBJECT_PLACE_BAG);
		for (int i = 0; i < count; i++)
		{
			// Each unit is checked separately, so some units can land in the inventory and the
			// rest spawn in the world; the cast requires the subclass to implement IBuyAble.
			if (InventoryItemsController.Instance.IsHaveEmptySlotInInventory())
			{
				((IBuyAble) this).OnBuy(true);
			}
			else
			{
				if (overridePos == null)
				{
					// Without an override position, units spawn at the ROLL top-object place.
					Vector3 boxPos = BackgroundController.Instance.GetLinkFromTopObjectPlace(TopObjectTypes.ROLL).transform.position;
					ItemsController.Instance.SpawnFreeUseableItems(ItemGUID.ToString(), boxPos.x, boxPos.y);
				}
				else
				{
					ItemsController.Instance.SpawnFreeUseableItems(ItemGUID.ToString(), overridePos.Value.x, overridePos.Value.y);
				}
			}
		}
	}

	public virtual ItemBehaviour InstanteAndThrowItem(Vector2 pos, Vector2 force)
	{
		var newItem = ItemsController.Instance.SpawnFreeUseableItems(ItemGUID.ToString(), pos.x, pos.y);
		newItem.GetComponent<Rigidbody2D>().AddForce(force);
		return newItem;
	}

	public virtual void FinishBuy(bool withEvent)
	{
		
	}

	public bool CanClick()
	{
		// While sleeping, only EnergyBehaviour items stay clickable.
		if (SleepController.Instance.IsSleeping && (this as EnergyBehaviour) == null)
			return false;

		return true;
	}
}
