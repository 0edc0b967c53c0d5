/*
 * A serializable pair that links a sticker type to the scene object shown for it.
 */
using System;
using UnityEngine;

[Serializable]
public class StickerWidget
{
    public StickerType StickerTypeValue;
    public GameObject GO;
}
