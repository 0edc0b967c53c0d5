using System;

/// <summary>
/// The dog's sleep in a location: Sleep tells OnSleep, WakeUp ends it. SleepDogAfterLoad asks for
/// sleep once the map is built.
/// </summary>
public class SleepController : Singleton<SleepController>
{
    public static event Action OnSleep;

    public static bool SleepDogAfterLoad;

    public bool IsSleeping { get; private set; }

    protected override void Awake()
    {
        instance = this;
    }

    public void Sleep()
    {
        IsSleeping = true;
        if (OnSleep != null)
        {
            OnSleep();
        }
    }

    public void WakeUp()
    {
        IsSleeping = false;
    }
}
