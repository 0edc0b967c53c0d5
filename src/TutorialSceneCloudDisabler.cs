using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A full-screen catcher that is on while a tutorial cloud shows; a tap closes the cloud.
/// </summary>
public class TutorialSceneCloudDisabler : Singleton<TutorialSceneCloudDisabler>, IPointerClickHandler
{
    public TutorialSceneCloudDisabler()
    {
        instance = this;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        gameObject.SetActive(false);
        Singleton<TutorialSceneController>.Instance.OnCloudClick();
    }
}
