using UnityEngine;

/// <summary>
/// The bag screen: shows the slots, raises NewBagEvents and lets a tap beside it
/// (BagScreenClickhandler) close it.
/// </summary>
public class NewBagPanel : Singleton<NewBagPanel>
{
    public Animation animation;

    public NewBagPanel()
    {
        instance = this;
    }

    public bool IsOpened()
    {
        return gameObject.activeSelf;
    }

    public void Show()
    {
        // A Hide's pending DisablePanel would shut the reopened bag.
        CancelInvoke("DisablePanel");
        gameObject.SetActive(true);
        foreach (InventoryElement slot in Singleton<InventoryItemsController>.Instance.slots)
        {
            slot.Refresh();
        }
        BagScreenClickhandler.Instance.SetActive(true);
        animation.Play("Show");
        NewBagEvents.OnShowBagPanel.Call();
    }

    /// <summary>
    /// force closes at once; otherwise the "Hide" clip plays and the panel turns off when it ends.
    /// </summary>
    public void Hide(bool force)
    {
        if (!IsOpened())
        {
            return;
        }
        BagScreenClickhandler.Instance.SetActive(false);
        NewBagEvents.OnHidewBagPanel.Call();
        if (force)
        {
            gameObject.SetActive(false);
            return;
        }
        animation.Play("Hide");
        Invoke("DisablePanel", animation["Hide"].length);
    }

    private void DisablePanel()
    {
        gameObject.SetActive(false);
    }
}
