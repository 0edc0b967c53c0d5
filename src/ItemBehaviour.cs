using UnityEngine;

/// <summary>
/// An item lying in the field: hidden in a map block until the block is dug away, then free to fall
/// and to be picked up through its PickupTrigger (an object with ItemPickupTrigger).
/// </summary>
public class ItemBehaviour : MonoBehaviour
{
    public GameObject PickupTrigger;

    private GuidForObject guidForObject;
    private SpriteRenderer spriteRenderer;
    private FilledBlockController block;

    public bool IsContained { get; private set; }

    public string ItemGUIDString
    {
        get
        {
            if (guidForObject == null)
            {
                guidForObject = GetComponent<GuidForObject>();
            }
            return guidForObject.ItemGUIDString;
        }
    }

    public SpriteRenderer SpriteRenderer
    {
        get
        {
            if (spriteRenderer == null)
            {
                spriteRenderer = GetComponent<SpriteRenderer>();
            }
            return spriteRenderer;
        }
    }

    /// <summary>
    /// Hides the item in a block: it holds still and cannot be picked up.
    /// </summary>
    public void SetContained(FilledBlockController inBlock)
    {
        block = inBlock;
        IsContained = true;
        GetComponent<Rigidbody2D>().isKinematic = true;
        PickupTrigger.SetActive(false);
    }

    /// <summary>
    /// Frees the item: it falls, can be picked up when canPickup, and the find sound plays when
    /// withSound (dug out).
    /// </summary>
    public void SetIsContainedFalse(bool canPickup, bool withSound)
    {
        block = null;
        IsContained = false;
        GetComponent<Rigidbody2D>().isKinematic = false;
        PickupTrigger.SetActive(canPickup);
        if (withSound)
        {
            SoundsController.instance.PlaySound(AudioTypes.NEW_OBJECT_FIND);
        }
    }

    private void Update()
    {
        // The block is gone (destroyed or switched off) once the dog has dug it away.
        if (IsContained && (block == null || !block.gameObject.activeInHierarchy))
        {
            SetIsContainedFalse(true, true);
        }
    }
}
