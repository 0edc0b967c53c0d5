/*
 * Hides this object's CanvasGroup by alpha while the bag panel is shown and restores full alpha
 * when it hides; interactivity and raycast blocking stay as they are.
 */
using UnityEngine;
using ExEvent;

[RequireComponent(typeof(CanvasGroup))]
public class NewBagPanelDependCanvasGroup : EventBehaviour
{
    private CanvasGroup group;

    protected override void Awake()
    {
        base.Awake();
        group = this.GetComponent<CanvasGroup>();
    }

    [ExEventHandler(typeof(NewBagEvents.OnShowBagPanel))]
    public void OnShowBagPanel(NewBagEvents.OnShowBagPanel e)
    {
        group.alpha = 0;
    }

    [ExEventHandler(typeof(NewBagEvents.OnHidewBagPanel))]
    public void OnHidewBagPanel(NewBagEvents.OnHidewBagPanel e)
    {
        group.alpha = 1;
    }
}
