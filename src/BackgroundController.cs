/*
 * Loads the current level's background scene from an asset bundle when a location is initialized,
 * then places the level's portal and unloads the bundle. bgLoaded is a static flag that other code
 * can poll; it is false only while a non-additive location's background is loading. SpawnTopObject
 * instantiates prefabs for TopObjectPlace markers under the world-space canvas and records them by
 * type, so that GetTopObject and GetLinkFromTopObjectPlace can look them up later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AssetBundles;
using UnityEngine;

public class BackgroundController : Singleton<BackgroundController>
{
    public static bool bgLoaded = false;
    
    public Transform worldSpaceCanvas;
    public List<BgObjectEntry> objectsPrefabs;

    private readonly Dictionary<TopObjectTypes, BgObjectSettedEntry> settedObjects = new Dictionary<TopObjectTypes, BgObjectSettedEntry>();
    
    public BackgroundController()
    {
        instance = this;
    }
    
    [ExEvent.ExEventHandler(typeof(ApplicationEvents.InitByLocation))]
    public void InitByLocation(ApplicationEvents.InitByLocation e)
    {
        bgLoaded = true;
        // Additive locations need no background load, so the flag stays true and the method
        // returns early.
        if (LevelController.currentLevelData.IsAdditiveLocation)
            return;
        
        bgLoaded = false;
        StartCoroutine(LoadBG(LevelController.currentLevelData.bgData.BGScene));
    }

    private IEnumerator LoadBG(AssetLoadingManager.AssetBundleAssetEntry entry)
    {
        yield return AssetBundleManager.LoadLevelAsync(TransformExtensions.GetString(entry.assetbundle), entry.assetName, true);

        bgLoaded = true;

        // Two frames pass after the scene load before the portal is spawned and the bundle is
        // unloaded.
        yield return null;
        yield return null;

        SpawnPortal();
        AssetBundleManager.UnloadAssetBundle(TransformExtensions.GetString(entry.assetbundle));
    }
    
    private void SpawnPortal()
    {
        var portal = Instantiate(LevelController.currentLevelData.bgData.portalPrefab);
        portal.transform.position = LevelController.currentLevelData.bgData.portalPosition;
    }
    
    public void SpawnTopObject(TopObjectPlace place)
    {
        // A level-specific entry for the place's type wins over the shared objectsPrefabs list; if
        // neither has one, the error is logged and nothing is spawned.
        BgObjectEntry entry = null;
        
        if (LevelController.currentLevelData.bgData.SpecificBgObjectEntries != null)
            entry = LevelController.currentLevelData.bgData.SpecificBgObjectEntries.FirstOrDefault(e => e.type == place.type);
        
        if (entry == null)
            entry = objectsPrefabs.FirstOrDefault(e => e.type == place.type);
        
        if (entry == null)
        {
            Debug.LogException(new System.NullReferenceException("Can't find " + place.type + " prefab"));
            return;
        }
        
        var objectGO = Instantiate(entry.go);
        objectGO.transform.SetParent(worldSpaceCanvas);
        objectGO.transform.position = place.transform.position;
        
        // Dictionary.Add throws if a place of the same type was already spawned, so each type can
        // be set only once per controller.
        settedObjects.Add(place.type, new BgObjectSettedEntry(objectGO, place));

        var trigger = objectGO.GetComponentInChildren<WorldButtonTrigger>();
        // The place's offsetButton shifts the button position of the first WorldButtonTrigger
        // found in the spawned object.
        if(trigger!=null)
            trigger.buttonPosition += place.offsetButton;
    }

    public GameObject GetLinkFromTopObjectPlace(TopObjectTypes type)
    {
        if (settedObjects.TryGetValue(type, out var entry))
        {
            return entry.place.linkToSomeObject;
        }

        return null;
    }
    
    public GameObject GetTopObject(TopObjectTypes type)
    {
        if (settedObjects.TryGetValue(type, out var entry))
        {
            return entry.go;
        }

        return null;
    }
}


[System.Serializable]
public class BgObjectEntry
{
    public GameObject go;
    public TopObjectTypes type;
}

[System.Serializable]
public class BgObjectSettedEntry
{
    public GameObject go;
    public TopObjectPlace place;

    public BgObjectSettedEntry(GameObject go, TopObjectPlace place)
    {
        this.go = go;
        this.place = place;
    }
}
