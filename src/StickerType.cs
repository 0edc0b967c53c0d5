/// <summary>
/// The stickers (new-content marks) StickersManager keeps; NONE marks no sticker.
/// </summary>
public enum StickerType
{
    NONE,
    ACHIEVEMENTS,
    PORTAL,
    BAG
}
