/*
 * Snaps a ScrollRect to the nearest child after a drag. Child i sits at normalized position
 * i/(n-1); SnapRect eases from the current position to that point over several frames and raises
 * OnFinishAutoScroll with the index. A new drag stops any snap in progress, and setting startSnap
 * makes the next Update snap to startSnapTarget.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.EventSystems;
using System;

public class DragSnapperTwo : UIBehaviour, IEndDragHandler, IBeginDragHandler
{
    public ScrollRect scrollRect;
    public SnapDirection direction;
    public AnimationCurve curve = AnimationCurve.Linear(0, 0, 1, 1);
    public float speed, autoSnapSpeed, maxscrollSpeed;
    /// <summary>
    /// A value of -1 means the nearest child rather than a fixed index.
    /// </summary>
    public int startSnapTarget = -1;
    public bool startSnap, maxSpeed, snapping;

    public void OnBeginDrag(PointerEventData eventData)
    {
        this.StopAllCoroutines();
        // Clearing snapping lets other code see that the drag has taken over.
        snapping = false;
    }


    public void OnEndDrag(PointerEventData eventData)
    {
        // Releasing the drag starts an eased snap at autoSnapSpeed.
        this.StartCoroutine(SnapRect(autoSnapSpeed));
    }

    public int ReturnCurrentItem()
    {
        float startNormal = direction == SnapDirection.Horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        float delta = 1f / (scrollRect.content.childCount - 1);
        // Example: 5 children give delta 0.25; position 0.6 gives 2.4, which rounds to item 2.
        int target = Mathf.RoundToInt(Mathf.Clamp01(startNormal) / delta);
        return target;

    }

    void OnDestroy()
    {
        OnFinishAutoScroll = null;
    }

    void Update()
    {
        if (!startSnap)
        {
            return;
        }
        // The flag is cleared at once so the request runs on one frame only.
        startSnap = false;
        this.StopAllCoroutines();
        this.StartCoroutine(SnapRect(speed: speed, targetItem: startSnapTarget));
    }

    public IEnumerator SnapRect(float speed = .8f, int targetItem = -1)
    {
        snapping = true;

        if (scrollRect == null)
        {
            throw new Exception("Scroll Rect can not be null");
        }

        if (scrollRect.content.childCount == 0)
        {
            throw new Exception("Item count can not be zero");
        }


        int target = 0;

        float startNormal = direction == SnapDirection.Horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        // One child gives 1/0 = infinity; delta 0 then pins the target to position 0. An overscroll
        // past either end counts as that end.
        float delta = 1f / (scrollRect.content.childCount - 1);
        if (float.IsInfinity(delta))
        {
            delta = 0;
        }
        if (targetItem != -1)
        {
            target = targetItem;
        }
        else
        {
            // Uses the same rounding as ReturnCurrentItem; item 2 of 5 ends at 0.5.
            target = delta == 0 ? 0 : Mathf.RoundToInt(Mathf.Clamp01(startNormal) / delta);
        }

        if (maxSpeed)
        {
            // Dividing the time makes the snap three times faster.
            speed /= 3f;
        }

        float endNormal = delta * target;
        float duration = Mathf.Abs((endNormal - startNormal) / speed);
        float timer = 0;
        while (timer < 1f)
        {
            // speed acts as a duration in seconds: timer reaches 1 after speed seconds, and the
            // curve shapes the lerp.
            timer += Time.deltaTime / speed;
            float value = Mathf.Lerp(startNormal, endNormal, curve.Evaluate(timer));
            if (direction == SnapDirection.Horizontal)
            {
                scrollRect.horizontalNormalizedPosition = value;
            }
            else
            {
                scrollRect.verticalNormalizedPosition = value;
            }
            yield return new WaitForEndOfFrame();
        }

        snapping = false;
        if (OnFinishAutoScroll != null)
        {
            // Reports the index reached, which the caller can treat as the selected item.
            OnFinishAutoScroll.Invoke(target);
        }
    }

    public event Action<int> OnFinishAutoScroll;
    
    /// <summary>
    /// Jumps straight to the item with no easing, no snapping flag and no event.
    /// </summary>
    public void ScrollPermament(int target)
    {
        float startNormal = direction == SnapDirection.Horizontal ? scrollRect.horizontalNormalizedPosition : scrollRect.verticalNormalizedPosition;
        float delta = 1f / (scrollRect.content.childCount - 1);
        if (float.IsInfinity(delta))
        {
            delta = 0;
        }
        float endNormal = delta * target;
        float duration = Mathf.Abs((endNormal - startNormal) / speed);
        if (direction == SnapDirection.Horizontal)
        {
            scrollRect.horizontalNormalizedPosition = endNormal;
        }
        else
        {
            scrollRect.verticalNormalizedPosition = endNormal;
        }

    }


}
