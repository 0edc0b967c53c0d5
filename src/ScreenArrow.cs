/*
 * Once per frame, the target's viewport point decides whether the arrow shows. Its image is on
 * only while that point lies outside the 0–1 square. The arrow is then anchored at the point,
 * clamped inside edgeMargin, and turned toward it from the screen centre.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen-edge arrow pointing at target while it is off screen; SkipNextUpdate holds it still
/// for one frame while the target jumps (TutorialScreenArrowMover).
/// </summary>
public class ScreenArrow : MonoBehaviour
{
    public Image selfImage;
    public Transform target;
    public float edgeMargin = 0.05f;

    private bool skipNextUpdate;

    public void SkipNextUpdate()
    {
        skipNextUpdate = true;
    }

    private void LateUpdate()
    {
        // A skipped frame leaves the image and placement as the previous frame set them.
        if (skipNextUpdate)
        {
            skipNextUpdate = false;
            return;
        }
        if (target == null || !target.gameObject.activeInHierarchy)
        {
            selfImage.enabled = false;
            return;
        }
        Vector3 viewport = InterfaceController.MainCamera.WorldToViewportPoint(target.position);
        bool onScreen = viewport.x >= 0f && viewport.x <= 1f && viewport.y >= 0f && viewport.y <= 1f;
        selfImage.enabled = !onScreen;
        if (onScreen)
        {
            return;
        }
        // The direction runs from the viewport centre. A target at (1.5, 0.5) gives (1, 0), so the
        // angle is 0 and the arrow points right, anchored at (0.95, 0.5) with the default margin.
        Vector2 direction = new Vector2(viewport.x - 0.5f, viewport.y - 0.5f);
        RectTransform rt = (RectTransform)transform;
        rt.anchorMin = rt.anchorMax = new Vector2(
            Mathf.Clamp(viewport.x, edgeMargin, 1f - edgeMargin),
            Mathf.Clamp(viewport.y, edgeMargin, 1f - edgeMargin));
        rt.anchoredPosition = Vector2.zero;
        rt.localRotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
    }
}
