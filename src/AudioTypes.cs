/// <summary>
/// The game's sounds; each is the clip of the same name in the audio bundle.
/// </summary>
public enum AudioTypes
{
    NONE,
    CLICK,
    CURE,
    GET_REWARD,
    NEED_ANY_3,
    NEED_ANY_10,
    NEW_OBJECT_FIND,
    OBJECT_PLACE_BAG,
    PORTAL_DETAIL_PLACE,
    RADIO_PLACE,
    ROULETTE_AWARD,
    AMBIENT
}
