using UnityEngine;

/// <summary>
/// A chest placed in a location.
/// </summary>
public class ChestBehaviour : MonoBehaviour
{
}
