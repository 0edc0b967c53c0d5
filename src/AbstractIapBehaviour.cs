/*
 * Abstract purchase backend: subclasses set inited, implement PreInit, Init and BuyItem, and
 * report results through the shared static OnFinishBuy.
 */
using UnityEngine;

public abstract class AbstractIapBehaviour
{
    public delegate void OnFinishBuyDelegate(bool success, string item);

    public static OnFinishBuyDelegate OnFinishBuy;

    public bool inited { get; protected set; }

    public abstract void PreInit();

    public abstract void Init();

    public abstract bool BuyItem(string id);
}
