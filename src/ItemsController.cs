using UnityEngine;

/// <summary>
/// Puts items into the field: free ones (dropped, thrown, rolled) and ones hidden in map blocks.
/// Prefabs are the field items (ItemBehaviour with the item's GuidForObject), found by guid.
/// </summary>
public class ItemsController : Singleton<ItemsController>
{
    public Transform ItemsInField;

    public GameObject[] Prefabs;

    protected override void Awake()
    {
        instance = this;
    }

    public ItemBehaviour SpawnFreeUseableItems(string guid, float x, float y)
    {
        ItemBehaviour item = Create(guid, new Vector2(x, y));
        item.SetIsContainedFalse(true, false);
        item.gameObject.SetActive(true);
        return item;
    }

    public ItemBehaviour SpawnItem(FilledBlockController block, string guid)
    {
        ItemBehaviour item = Create(guid, block.transform.position);
        item.SetContained(block);
        item.gameObject.SetActive(true);
        return item;
    }

    private ItemBehaviour Create(string guid, Vector2 position)
    {
        GameObject go = Instantiate(PrefabSearcher.Search(Prefabs, guid), position, Quaternion.identity);
        go.transform.SetParent(ItemsInField);
        go.transform.position = position;
        return go.GetComponent<ItemBehaviour>();
    }
}
