using UnityEngine;

/// <summary>
/// Told of each action of the player (a window, an ad, a finished task); nothing here puts the
/// dog to sleep by itself, so it keeps no time of them.
/// </summary>
public class VegetableAutoSleepController : MonoBehaviour
{
    public static VegetableAutoSleepController instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Every caller passes false: an action of the player, not of the dog.
    /// </summary>
    public void RegisterAction(bool byDog)
    {
    }
}
