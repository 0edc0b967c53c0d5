using UnityEngine;

/// <summary>
/// Gold sold as goods: useableItem is the item that stands for it (the daily bonus shows its count).
/// </summary>
public class GoldAsGoods : MonoBehaviour
{
    public AbstractItem useableItem;
}
