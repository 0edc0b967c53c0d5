using UnityEngine;

/// <summary>
/// A comic on screen; Close (its button) ends it. A comic shown during portal placement
/// (checkPortal) resumes the placement when it closes.
/// </summary>
public class ComicsBehaviour : MonoBehaviour
{
    public static bool checkPortal;

    public void Close()
    {
        Destroy(gameObject);
        SoundsController.instance.EnableComicsSnapshot(false);
        if (checkPortal)
        {
            checkPortal = false;
            Singleton<PortalController>.Instance.SetPartsForce();
        }
    }
}
