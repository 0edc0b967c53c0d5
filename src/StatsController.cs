using UnityEngine;

/// <summary>
/// The dog's stats panel; plays its fright animation when the fear bar pulses.
/// </summary>
public class StatsController : MonoBehaviour
{
    public static StatsController instance;

    public Animation scareAnimation;

    private void Awake()
    {
        instance = this;
    }

    public void ShowScareAnim()
    {
        scareAnimation.Play("Scare");
    }
}
