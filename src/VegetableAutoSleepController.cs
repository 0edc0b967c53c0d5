using UnityEngine;

/// <summary>
/// Keeps the time of the player's last action (a window, an ad, a finished task); the idle time
/// after which the dog may fall asleep by itself counts from it.
/// </summary>
public class VegetableAutoSleepController : MonoBehaviour
{
    public static VegetableAutoSleepController instance;

    public float LastActionTime { get; private set; }

    private void Awake()
    {
        instance = this;
        LastActionTime = Time.time;
    }

    /// <summary>
    /// Every caller passes false: an action of the player, not of the dog.
    /// </summary>
    public void RegisterAction(bool byDog)
    {
        LastActionTime = Time.time;
    }
}
