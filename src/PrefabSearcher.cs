using System.Linq;
using UnityEngine;

/// <summary>
/// Finds a prefab by the id of its GuidForObject.
/// </summary>
public static class PrefabSearcher
{
    /// <summary>
    /// Null when no prefab has the id.
    /// </summary>
    public static GameObject Search(GameObject[] prefabs, string guid)
    {
        return prefabs.FirstOrDefault(prefab => prefab.GetComponent<GuidForObject>() != null && prefab.GetComponent<GuidForObject>().ItemGUIDString == guid);
    }
}
