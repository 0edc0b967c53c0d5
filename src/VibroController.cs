using UnityEngine;

/// <summary>
/// The vibration setting, kept in PlayerPrefs ("VibroActive"); on by default.
/// </summary>
public static class VibroController
{
    private const string PREFS_KEY = "VibroActive";

    public static bool GetActive()
    {
        return PlayerPrefs.GetInt(PREFS_KEY, 1) == 1;
    }

    public static void SetActive(bool value)
    {
        PlayerPrefs.SetInt(PREFS_KEY, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
