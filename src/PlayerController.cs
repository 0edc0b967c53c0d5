using UnityEngine;

/// <summary>
/// The player's dog as the rest of the game finds it (its transform, its collider); ForceDie kills
/// it at once, IsForceDie marks such a death while it runs.
/// </summary>
public class PlayerController : Singleton<PlayerController>
{
    public static bool IsForceDie;

    protected override void Awake()
    {
        instance = this;
    }

    public void ForceDie()
    {
        Singleton<DeathContoller>.Instance.Die();
    }
}
