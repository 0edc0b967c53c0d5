using UnityEngine;

/// <summary>
/// A filled block of the map at map cell (x, y).
/// </summary>
public class FilledBlockController : MonoBehaviour
{
    public int x;
    public int y;
}
