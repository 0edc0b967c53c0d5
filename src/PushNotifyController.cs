using UnityEngine;

/// <summary>
/// The push notification setting, kept in PlayerPrefs ("PushesEnabled"); on by default.
/// </summary>
public class PushNotifyController : MonoBehaviour
{
    private const string PREFS_KEY = "PushesEnabled";

    public static PushNotifyController instance;

    public PushNotifyController()
    {
        instance = this;
    }

    public static bool PushesEnabled
    {
        get { return PlayerPrefs.GetInt(PREFS_KEY, 1) == 1; }
    }

    public void SetPushEnabled(bool value)
    {
        PlayerPrefs.SetInt(PREFS_KEY, value ? 1 : 0);
        PlayerPrefs.Save();
    }
}
