using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An object a map template places: Spawn puts it at map position (x, y) with the template's
/// parameters.
/// </summary>
public class ICanBeInTemplate : MonoBehaviour
{
    public virtual void Spawn(float x, float y, List<KeyValuePairSer> spawnParam = null)
    {
        Instantiate(gameObject, new Vector3(x, y, 0f), Quaternion.identity);
    }
}
