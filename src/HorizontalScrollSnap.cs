/*
 * Snaps a horizontal ScrollRect to evenly spaced pages, one per child of scrollParent. Starting a
 * drag stops any running snap and raises onScrollBegin. Releasing starts SnapRect, which eases
 * horizontalNormalizedPosition to a page and then raises onScrollFinish with that page's index.
 * OnScroll starts a snap once the content is not being dragged, is not already snapping and moves
 * slower than 300 units per second. SnapRect calls OnScroll on every step, and isSnapping stops
 * those calls from starting a second snap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class HorizontalScrollSnap : UIBehaviour, IEndDragHandler, IBeginDragHandler
{
    public event Action<int> onScrollFinish;
    public event Action onScrollBegin;
    public ScrollRect scrollRect;
    public RectTransform scrollParent;
    public float speed;

    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
    private Vector2 preVelocity = new Vector2();

    private int  count = 0;
    private bool isDragging = false;
    private int  target;
    public  bool isSnapping = false;

    protected override void OnDestroy()
    {
        onScrollFinish = null;
        onScrollBegin = null;
    }

    public void ResetScroll()
    {
        StopAllCoroutines();
        StartCoroutine(SnapRect(0));
        OnScroll();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        isDragging = true;
        StopAllCoroutines();

        if ((onScrollBegin != null))
            onScrollBegin();
        isSnapping = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDragging = false;

        StartCoroutine(SnapRect());
    }

    public void ScrollTo(int target)
    {
        StopAllCoroutines();
        StartCoroutine(SnapRect(target));
    }

    public void StartSnap(int target = -50)
    {
        StartCoroutine(SnapRect(target));
    }

    public int GetCurrentTarget()
    {
        var pos = scrollRect.horizontalNormalizedPosition;
        // Pages sit delta apart in normalized units; with 5 children delta is 0.25, so position
        // 0.6 gives 2.4, which rounds to page 2.
        var delta = 1.0f / (scrollParent.childCount - 1);

        return Mathf.RoundToInt(pos / delta);
    }


    public IEnumerator SnapRect(int target = -50)
    {
        // Both -1 and childCount are pulled back to the nearest end page, and -50 means "nearest
        // page to the current position".
        if (target == -1)
            target = 0;
        if (target == scrollParent.childCount) target = scrollParent.childCount - 1;
        isSnapping = true;
        if (scrollRect == null)
            throw new Exception("Scroll Rect can not be null");

        var startNormal = scrollRect.horizontalNormalizedPosition;
        var delta = 1.0f / (scrollParent.childCount - 1);
        target = target == -50 ? Mathf.RoundToInt(startNormal / delta) : target;

        var endNormal = delta * target;

        // Duration is distance over speed: moving 0.25 at speed 2 takes 0.125 seconds of unscaled
        // time, so snapping also runs while Time.timeScale is 0.
        var duration = Mathf.Abs((endNormal - startNormal) / speed);

        var timer = 0.0f;

        while (timer < 1)
        {
            timer = Mathf.Min(1.0f, timer + Time.unscaledDeltaTime / duration);
            // When duration and the frame's delta are both 0, the timer becomes NaN; the loop then
            // waits a frame and exits without moving the position.
            if (float.IsNaN(timer))
            {
                yield return new WaitForEndOfFrame();
            }
            else
            {
                var value = Mathf.Lerp(startNormal, endNormal, curve.Evaluate(timer));
                scrollRect.horizontalNormalizedPosition = value;
                OnScroll();
                yield return new WaitForEndOfFrame();
            }
        }

        if ((onScrollFinish != null))
            onScrollFinish(target);
        isSnapping = false;
    }
    public void OnScroll()
    {
        if (!isDragging
            && Vector2.Distance(scrollRect.velocity, new Vector2()) < 300f&&!isSnapping)
        {
            StartCoroutine(SnapRect());
        }

        preVelocity = scrollRect.velocity;
    }
}
