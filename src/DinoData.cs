/*
 * Component holding a dino's sprites, size, random placement bounds and save id.
 */
using UnityEngine;

using Extensions;

public class DinoData : MonoBehaviour {
    public Sprite[] Dino;
    public int Height;
    public int Width;

    public IVector2 positionXRandomBorders;
    public IVector2 positionYRandomBorders;

    public int SaveID;
}
