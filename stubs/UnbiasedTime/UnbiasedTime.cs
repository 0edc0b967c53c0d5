// Stand-in for UnbiasedTime: the time of day, here straight from the machine's clock.
using System;

public static class UnbiasedTime
{
    public static DateTime Now()
    {
        return DateTime.Now;
    }

    public static DateTime UtcNow()
    {
        return DateTime.UtcNow;
    }
}
