/*
 * Bundles a location's prefab list, chests, collections and items with a table of location data
 * chosen by game version.
 */
using UnityEngine;
using System.Collections.Generic;
using PCGeneration;

public class UniLocationData : MonoBehaviour {

    public List<PrefabLibrary.PrefabData> prefabList;

    public LocationVersionEntry[] locations;
	public ChestBehaviour[] chests;

	private AbstractLocationData _location;
	public Collection[] Collections;
    public LocationItemData[] locationItems;

    /// <summary>
    /// Takes the last entry whose CurrentVesion does not exceed the game version and caches it, so
    /// entries must be in ascending version order. For example, versions 0, 100 and 200 with game
    /// version 150 pick the second entry.
    /// </summary>
    public AbstractLocationData location {
        get {
			if (_location != null) {
				return _location;
			}
            var version = Singleton<DBController>.Instance.GetGameVersion();
            for (int i = 0; i < locations.Length; i++) {
                if (version < locations[i].CurrentVesion)
                {
                    break;
                }
                _location = locations[i].location;
            }
            return _location;
        }
    }
}
