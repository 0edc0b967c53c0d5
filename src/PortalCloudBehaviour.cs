using UnityEngine;

/// <summary>
/// The cloud over the portal (a top object); it plays its animation when parts are set on the portal.
/// </summary>
public class PortalCloudBehaviour : MonoBehaviour
{
    public Animation animation;

    public void OnSetParts()
    {
        animation.Play();
    }
}
