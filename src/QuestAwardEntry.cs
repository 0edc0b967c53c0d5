using UnityEngine;

/// <summary>
/// quest award data.
/// </summary>
[System.Serializable]
public class QuestAwardEntry
{
    public AbstractItem item;
    public int count;
}
