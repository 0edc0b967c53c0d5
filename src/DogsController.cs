/*
 * Keeps the loaded dogs, wears and ownership as static or singleton state, and saves the chosen
 * dog and the bought dogs through DBController. Init must run first. It fills dogAnims and wears
 * from the dogs asset bundle, restores the chosen-dog record and the used wears, and loads the
 * bought GUIDs. Only then does it run DogsChoiser.Init, which reads all of these. IsInit turns
 * true and OnFinishInitDogs fires only after that chain completes.
 */
using AppsFlyerSDK;
using AssetBundles;
using Galaxy;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using UnityEngine;
using UnityEngine.Networking;

public class DogsController : Singleton<DogsController>
{
	/// <summary>
	/// Shared across instances and filled only by Init. Its order sets the cycle that GetNextDog
	/// walks.
	/// </summary>
	private static List<DogAnimation> dogAnims = new List<DogAnimation>();

	private static DBParametrData dogSave;

	private static DBParametrData boughtDogsSave;

	/// <summary>
	/// GUIDs of bought dogs, restored once by LoadBoughtData and added to by RegisterItemBuy.
	/// </summary>
	private static List<string> boughtDogsData = new List<string>();

	private static bool needSave;

	private static DBParametrData boughtData;

	public List<WearBehaviour> wears = new List<WearBehaviour>();

	public List<WearBehaviour> usedWears = new List<WearBehaviour>();

	public static DogAnimation currentSkeleton;

	private static bool _isInit;

	public DogsController()
	{
		Singleton<DogsController>.Instance = this;
	}

	public static DogAnimation GetDog()
	{
		// Order of precedence: the dog picked this session, then the saved GUID, then the default
		// dog, which a saved GUID with no match also falls back to.
		if (currentSkeleton != null)
		{
			return currentSkeleton;
		}
		if (dogSave != null && !string.IsNullOrEmpty(dogSave.StringValue) && dogAnims.Any((DogAnimation dogAnimation) => dogAnimation.GetGuid().Equals(dogSave.StringValue)))
		{
			return dogAnims.FirstOrDefault((DogAnimation dogAnimation) => dogAnimation.GetGuid().Equals(dogSave.StringValue));
		}
		return dogAnims.First((DogAnimation dogAnimation) => dogAnimation.defaultAnim);
	}

	public static IEnumerator Init()
	{
		_isInit = false;
		AssetBundleLoadAssetOperation operation = AssetBundles.AssetBundleManager.LoadAssetsAsync<GameObject>(TransformExtensions.GetString(AssetLoadingManager.Assets.DOGS));
		while (!operation.IsDone())
		{
			yield return null;
		}
		yield return (operation as AssetBundleLoadAssetsOperationFull).PrepareList<GameObject>();
		List<GameObject> list = operation.GetList<GameObject>();
		foreach (GameObject gameObject in list)
		{
			// Each asset is sorted by component: a WearBehaviour goes to wears, otherwise a
			// DogAnimation goes to dogAnims. Entries already added by an earlier Init are not
			// added twice.
			if (!(gameObject == null))
			{
				WearBehaviour component = gameObject.GetComponent<WearBehaviour>();
				if (component != null)
				{
					if (!Singleton<DogsController>.Instance.wears.Contains(component))
					{
						Singleton<DogsController>.Instance.wears.Add(component);
					}
				}
				else
				{
					DogAnimation component2 = gameObject.GetComponent<DogAnimation>();
					if (component2 != null && !dogAnims.Contains(component2))
					{
						dogAnims.Add(component2);
					}
				}
			}
		}
		// If the chosen-dog record is absent, it is created in memory, so SetChoisedDog can always
		// write to it.
		dogSave = (Singleton<DBController>.Instance.GetParamData(SaveController.CHOISED_DOG, 0) ?? new DBParametrData(SaveController.CHOISED_DOG, 0));
		DBParametrData paramData = Singleton<DBController>.Instance.GetParamData(1900, 0);
		if (paramData != null)
		{
			List<WearController.WearSaveData> list2 = (List<WearController.WearSaveData>)DBController.DeserializeObject<List<WearController.WearSaveData>>(paramData.StringValue);
			using (List<WearController.WearSaveData>.Enumerator enumerator = list2.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					WearController.WearSaveData wearSaveData = enumerator.Current;
					if (wearSaveData.state == WearState.Used)
					{
						// A saved used-wear GUID that is not among the loaded wears is skipped.
						WearBehaviour usedWear = Singleton<DogsController>.Instance.wears.FirstOrDefault((WearBehaviour pair) => pair.ItemGUIDString.Equals(wearSaveData.guid));
						if (usedWear != null)
						{
							Singleton<DogsController>.Instance.usedWears.Add(usedWear);
						}
					}
				}
			}
		}
		DogsController.LoadBoughtData();
		ASCSDKManager.FixDogPrice();
		// Runs after the dogs, used wears and bought data are loaded, because the picker's SetDog
		// and InitButton read them.
		yield return Singleton<DogsChoiser>.Instance.Init();
		yield return null;
		DogsController._isInit = true;
		ApplicationEvents.OnFinishInitDogs.Call();
		yield break;
	}

	public static DogAnimation GetNextDog(bool next, DogAnimation currentDogAnimation)
	{
		int num = dogAnims.IndexOf(currentDogAnimation);
		// next=false moves forward and next=true moves backward, wrapping at both ends. Example:
		// with four dogs, index 3 forward gives 0, and index 0 backward gives 3.
		num += ((!next) ? 1 : -1);
		if (num < 0)
		{
			num = dogAnims.Count - 1;
		}
		if (num >= dogAnims.Count)
		{
			num = 0;
		}
		return dogAnims[num];
	}

	public void SetChoisedDog(DogAnimation dog)
	{
		// The dog is set always; only a change of dog is saved.
		DogAnimation choisedDog = GetDog();
		currentSkeleton = dog;
		if (choisedDog == dog)
		{
			return;
		}
		DogsController.dogSave.StringValue = dog.GetGuid();
		Singleton<DBController>.Instance.AddObject(DogsController.dogSave, false);
	}

	public static List<DogAnimation> GetDogs()
	{
		return dogAnims;
	}

	/// <summary>
	/// The dogs that can be bought, in the order they become available (by DogMinVersion).
	/// </summary>
	public static List<DogAnimation> GetDogLimitPopularity()
	{
		return dogAnims.Where((DogAnimation dog) => dog.IsCanPurchase()).OrderBy((DogAnimation dog) => dog.DogMinVersion).ToList();
	}

	public static DogAnimation GetDogWithName(string name)
	{
		return dogAnims.FirstOrDefault((DogAnimation dog) => dog.DogName == name);
	}

	public static long GetVersionForDog(string name)
	{
		DogAnimation dog = GetDogWithName(name);
		// An unknown name gives version 0.
		return (dog == null) ? 0 : dog.DogMinVersion;
	}

	public bool IsBought(DogAnimation dogAnimation)
	{
		// The default dog counts as bought without any stored record.
		return dogAnimation.defaultAnim || boughtDogsData.Any((string s) => dogAnimation.ItemGUIDString.Equals(s));
	}

	public static void RegisterItemBuy(string id)
	{
		// Matches by store ID. An unknown ID, or a dog already bought, changes nothing.
		DogAnimation dog = dogAnims.FirstOrDefault((DogAnimation dogAnimation) => dogAnimation.storeID.Equals(id));
		if (dog == null || boughtDogsData.Contains(dog.ItemGUIDString))
		{
			return;
		}
		boughtDogsData.Add(dog.ItemGUIDString);
		DogsController.SaveBoughtData();
	}

	public static void RegisterItemBuy(DogAnimation dog)
	{
		if (dog == null || boughtDogsData.Contains(dog.ItemGUIDString))
		{
			return;
		}
		boughtDogsData.Add(dog.ItemGUIDString);
		DogsController.SaveBoughtData();
	}

	private static void SaveBoughtData()
	{
		// An empty list writes nothing, so this method never clears a stored list.
		if (!boughtDogsData.Any())
		{
			return;
		}
		string stringvalue = string.Empty;
		// Each GUID is followed by '@'. Example: GUIDs a and b are stored as "a@b@".
		boughtDogsData.ForEach(delegate(string s)
		{
			stringvalue = stringvalue + s + "@";
		});
		DogsController.boughtDogsSave = (Singleton<DBController>.Instance.GetParamData(SaveController.BOUGHT_DOG, 0) ?? new DBParametrData(SaveController.BOUGHT_DOG, 0));
		DogsController.boughtDogsSave.StringValue = stringvalue;
		Singleton<DBController>.Instance.StartTransaction();
		Singleton<DBController>.Instance.AddObject(DogsController.boughtDogsSave, false);
		Singleton<DBController>.Instance.FinishTransactionForce();
	}

	private static void LoadBoughtData()
	{
		DogsController.boughtDogsSave = (Singleton<DBController>.Instance.GetParamData(SaveController.BOUGHT_DOG, 0) ?? new DBParametrData(SaveController.BOUGHT_DOG, 0));
		// Parses the stored string only while the in-memory list is empty, so a repeated Init does
		// not duplicate entries.
		if (boughtDogsData != null && !boughtDogsData.Any<string>())
		{
			string stringValue = DogsController.boughtDogsSave.StringValue;
			if (!string.IsNullOrEmpty(stringValue))
			{
				string[] array = stringValue.Split(new char[]
				{
					'@'
				});
				for (int i = 0; i < array.Length; i++)
				{
					// Empty pieces, such as the one after the trailing '@', and repeats are
					// skipped. Example: "a@b@" yields a and b.
					if (!string.IsNullOrEmpty(array[i]) && !boughtDogsData.Contains(array[i]))
					{
						boughtDogsData.Add(array[i]);
					}
				}
			}
		}
	}

	public void ClearLoadedDogs()
	{
		// Only the dog list is cleared. Wears, used wears and bought data stay.
		dogAnims.Clear();
	}

	public static bool IsInit()
	{
		return DogsController._isInit;
	}
}
