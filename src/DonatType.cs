/// <summary>
/// The content modes of the in-game shop window (DonatPopup); NONE opens nothing.
/// </summary>
public enum DonatType
{
    NONE,
    DONAT,
    ASCSDK_VIDEO,
    ENERGY,
    GAMEBY_AD,
    ACTION,
    END_GAME,
    BONUS,
    SCROll_ACTION,
    WELCOME_ACTION,
    FULL_GAME,
    SHARING,
    FBINSTALLED,
    NEXT_LOCATION
}
