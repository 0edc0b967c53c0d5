/*
 * Each time it is enabled, it reports its sticker type with true through the callback given to
 * Init, which asks the owner to show an arrow.
 */
using System;
using UnityEngine;

public class StickerArrowShow:MonoBehaviour
{
    StickerType _stickerType;
    private Action<StickerType, bool> _visibleArrow;

    void OnEnable()
    {
        if (_visibleArrow != null)
            _visibleArrow(_stickerType, true);
    }

    public void Init(StickerType stickerType, Action<StickerType, bool> visibleArrow)
    {
        _stickerType = stickerType;
        _visibleArrow = visibleArrow;
    }
}
