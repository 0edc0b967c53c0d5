using UnityEngine;

/// <summary>
/// Links out to the store.
/// </summary>
public static class SocialUtils
{
    /// <summary>
    /// Opens the game's store page so the player can rate it.
    /// </summary>
    public static void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
}
