/*
 * Static Info, Warning and Error calls that each turn the sender into a label: its runtime type
 * name, or "none" when sender is null.
 */
using UnityEngine;

public static class Log
{
    public static void Info(object sender,string message)
    {
        var senderStr = sender != null
            ? sender.GetType().Name :
            "none";
    }

    public static void Warning(object sender,string message)
    {
        var senderStr = sender != null
            ? sender.GetType().Name
            : "none";
    }

    public static void Error(object sender,string message)
    {
        var senderStr = sender != null
            ? sender.GetType().Name
            : "none";
    }
}
