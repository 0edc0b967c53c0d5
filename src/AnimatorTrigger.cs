/*
 * Action passes through to the linked KeyStickerElement's DestroyMe.
 */
using UnityEngine;

public class AnimatorTrigger : MonoBehaviour {

    public KeyStickerElement element;

    public void Action()
    {
        element.DestroyMe();
    }
}
