using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// World triggers the dog reached while a window was open wait here; when a window closes, the
/// first one the dog still stands in opens.
/// </summary>
public class MultipleTrigger : Singleton<MultipleTrigger>
{
    private readonly List<WorldButtonTrigger> waiting = new List<WorldButtonTrigger>();

    public MultipleTrigger()
    {
        instance = this;
    }

    public void AddWaiting(WorldButtonTrigger trigger)
    {
        if (!waiting.Contains(trigger))
        {
            waiting.Add(trigger);
        }
    }

    public void RemoveWaiting(WorldButtonTrigger trigger)
    {
        waiting.Remove(trigger);
    }

    public void TryOpenAfterWindow()
    {
        waiting.RemoveAll(trigger => trigger == null || !trigger.IsDogInside);
        if (waiting.Count == 0 || InterfaceController.instance.IsAnyWindowsOpened())
        {
            return;
        }
        WorldButtonTrigger next = waiting[0];
        waiting.RemoveAt(0);
        next.TryOpen();
    }
}
