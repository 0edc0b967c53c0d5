using System;

/// <summary>
/// A location the player may buy: its store id (empty for a free one) and the location it opens.
/// </summary>
[Serializable]
public class LocationDonatItem
{
    public string storeID;
    public NextLocationEntry location = new NextLocationEntry();
}
