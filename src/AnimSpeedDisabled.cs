/*
 * Disable hides the target object only when the sign of the animator's speed matches posAnim:
 * positive for true, negative for false.
 */
using UnityEngine;

public class AnimSpeedDisabled : MonoBehaviour
{
    public bool posAnim;
    public Animator Animator;
    public GameObject go;

    public void Disable()
    {
        if (posAnim && Animator.speed > 0)
        {
            go.SetActive(false);
        }
        if (!posAnim && Animator.speed < 0)
        {
            go.SetActive(false);
        }
    }
}
