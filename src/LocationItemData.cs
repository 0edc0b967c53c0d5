/*
 * Describes an item a location can place, with an icon, a price and a collection. When a
 * generation template spawns it, the item is created in the block at the truncated cell position
 * and identified by the GUID of its GuidForObject component.
 */
using UnityEngine;
using System.Collections.Generic;
using PCGeneration;

public class LocationItemData : ICanBeInTemplate {
    public Sprite icon;
    public VersionDependensIntValue Price;
    public Collection collection;
    private GuidForObject guidForObject;

    public string ItemGUIDString {
        get { return GuidForObject.ItemGUIDString; }
    }

    /// <summary>
    /// Looks the component up on first use and caches it.
    /// </summary>
    public GuidForObject GuidForObject {
        get {
            if (guidForObject == null) {
                guidForObject = GetComponent<GuidForObject>();
            }
            return guidForObject;
        }
    }

    /// <summary>
    /// только для товаров, которые нужно подобрать
    /// </summary>
    public bool isTaskItem;

    /// <summary>
    /// The float coordinates are cast to int, which truncates; for example, 3.7 becomes 3.
    /// </summary>
    public override void Spawn(float i, float j, List<KeyValuePairSer> spawnParam = null) {
        Singleton<ItemsController>.Instance.SpawnItem(MapController.getBC((int)i, (int)j) as FilledBlockController, GuidForObject.ItemGUIDString);
    }
}
