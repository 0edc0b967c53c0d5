using UnityEngine;

/// <summary>
/// A sticker element removed by its animation's end (AnimatorTrigger.Action).
/// </summary>
public class KeyStickerElement : MonoBehaviour
{
    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
