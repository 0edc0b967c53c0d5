using System;

/// <summary>
/// Whether the dog is alive in the current location; a death is told through onDeath and stays
/// known (IsDeathStatic) until the next location's controller starts.
/// </summary>
public class DeathContoller : Singleton<DeathContoller>
{
    public static event Action onDeath;

    private static bool isDeath;

    public bool IsAlive
    {
        get { return !isDeath; }
    }

    protected override void Awake()
    {
        instance = this;
        isDeath = false;
    }

    public static bool IsDeathStatic()
    {
        return isDeath;
    }

    public void Die()
    {
        if (isDeath)
        {
            return;
        }
        isDeath = true;
        if (onDeath != null)
        {
            onDeath();
        }
    }
}
