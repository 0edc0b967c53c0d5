using System;
using UnityEngine;

/// <summary>
/// The id of a prefab (item, dog, wear, gate); its copies carry the same id.
/// </summary>
public class GuidForObject : MonoBehaviour
{
    [SerializeField]
    private string guid;

    public Guid ItemGUID
    {
        get { return new Guid(guid); }
    }

    public string ItemGUIDString
    {
        get { return guid; }
    }
}
