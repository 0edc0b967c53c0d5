using UnityEngine;

/// <summary>
/// Marks a shop entry that sells unlimited energy; DonatWindowElement leaves such an entry as
/// laid out.
/// </summary>
public class UnlimEnergyBehaviour : MonoBehaviour
{
}
