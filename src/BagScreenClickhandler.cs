/*
 * A full-screen Image that hides NewBagPanel when clicked. SetActive turns the image's raycast
 * target on or off; with false, clicks pass through to whatever lies beneath.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BagScreenClickhandler : Singleton<BagScreenClickhandler>, IPointerClickHandler
{
    Image image;

    public BagScreenClickhandler()
    {
        instance = this;
    }

    void Start()
    {
        image = GetComponent<Image>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        NewBagPanel.Instance.Hide(false);
    }

    public void SetActive(bool value)
    {
        image.raycastTarget = value;
    }
}
