/*
 * Groups the sprites, background color and gate prefab used to draw one location's terrain: dark
 * fill, side borders and corners, borders between layers, several kinds of stone with their
 * decorations, and surface grass and hole pieces. The Tooltip and Header attributes only label
 * fields in the Unity inspector and do not change behaviour.
 */
using UnityEngine;
using DiggyDog.Gates;

public class LocationGraphicPack : MonoBehaviour {
    public Sprite[] DarkSprites;
    public Sprite[] SideBorders;
    public Color BgColor;
    public Sprite[] BordersBetweenLayers;
    [Tooltip("Внутренние углы слева/справа")]
    public Sprite CornerLeft;
    [Tooltip("Внутренние углы слева/справа")]
    public Sprite CornerRight;
    [Tooltip("Внешний угол, который связывает 2 SideBorders")]
    public Sprite CornerOut;
    [Tooltip("Небольшой полукруглый выступ при копании")]
    public Sprite CornerEnd;

    /// <summary>
    /// Starts a labelled inspector group for the stone sprite arrays that follow.
    /// </summary>
    [Header("Stones")]
    [Tooltip("Круглые разбивающиеся камни")]
    public Sprite[] RoundStones;
    [Tooltip("Неразрушающиеся после падения камни")]
    public Sprite[] UndestroyableDropStone;
    [Tooltip("Простые квадратные камни")]
    public Sprite[] SquareStones;
    [Tooltip("Админ камни")]
    public Sprite[] AdminStones;
    [Tooltip("Мелкие камни под камнем")]
    public Sprite[] DecorationForBlock;

    [Header("TopBackground")]
    [Tooltip("Трава над тайлом (упорядоченно)")]
    public Sprite[] TopGrassSprites;
    public Sprite LeftHoleSprite;
    public Sprite RightHoleSprite;
    public Sprite SingleHoleSprite;
    public Sprite FullHoleSprite;
    public Sprite leftDigGrass;
    public Sprite rightDigGrass;
    public Sprite leftHoleGrass;
    public Sprite rightHoleGrass;
    public Sprite Thicket;
	public GateBehaviour gatePrefab;
}
