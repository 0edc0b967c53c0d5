using System;

/// <summary>
/// Tells listeners that a buff's value changed (a wear taken off, for one).
/// </summary>
public static class BuffController
{
    public static Action<BuffType> onChangeBuff;
}
