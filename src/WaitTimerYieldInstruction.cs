using UnityEngine;

/// <summary>
/// Waits the given seconds of real time from its last Reset.
/// </summary>
public class WaitTimerYieldInstruction : CustomYieldInstruction
{
    private float seconds;
    private float endTime;

    public WaitTimerYieldInstruction(float seconds)
    {
        this.seconds = seconds;
        Reset();
    }

    public override bool keepWaiting
    {
        get { return Time.realtimeSinceStartup < endTime; }
    }

    public override void Reset()
    {
        endTime = Time.realtimeSinceStartup + seconds;
    }
}
