/*
 * Holds the settings for one location as a Unity component: grid size, graphics, dinos, colors,
 * start positions, chest and part prefabs, and the location that follows it. A location flagged as
 * additive gets its main location through mainLocationData. A location that is not additive is its
 * own main location. GetAsset maps a location id to the asset bundle that holds it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Extensions;

[Serializable]
public class AbstractLocationData : MonoBehaviour {
    public int Width;
    public int Height;
    public int DownStonesHeight;
    public LocationGraphicPack graphicPack;
    public string SceneName;
    public int[] colorPositions;
    public GroundLayer[] layers;
    public DinoData[] dinos;
    public int SaveID;

    public Color[] levelColors = new[] {
        new Color(215f / 255f, 163f / 255f, 107f / 255f),
        new Color(190f / 255f, 136f / 255f, 85f / 255f),
        new Color(149f / 255f, 99f / 255f, 51f / 255f),
        new Color(149f / 255f, 99f / 255f, 51f / 255f),
    };

    public bool sleepAfterGenerate;

    /// <summary>
    ///     Не заполнять поле, если этот уровень главный
    /// </summary>
	[SerializeField]
    public UniLocationData mainLocationData;

    private AbstractLocationData _mainLocation;
    /// <summary>
    /// Resolved on first read and then cached. A location that is not additive returns itself; an
    /// additive one returns mainLocationData.location.
    /// </summary>
    public AbstractLocationData mainLocation {
        get {
            if (_mainLocation == null) {
                if (!IsAdditiveLocation) {
                    _mainLocation = this;
                } else {
                    _mainLocation = mainLocationData.location;
                }
            }
            return _mainLocation;
        }
    }

    public LocationBGData bgData;

    public NextLocationEntry nextLocation = new NextLocationEntry();

    public Vector2 startPosition;
    public Vector2 positionInKennel;
    public bool IsAdditiveLocation;

    public ChestBehaviour additiveChest;
    public List<ItemBehaviour> partsPrefabs;

    public Vector4 levelRange;

    public float scareOffset;

    public bool SetScareValueForceForAllLocation;
    public int ScareValueForceForAllLocation;

    [SerializeField]
    private Collection[] collections;

    /// <summary>
    /// True only when nextLocation is not flagged none, names a bundle other than NONE and has a
    /// non-negative index.
    /// </summary>
    public bool IsHaveNextLocation() {
        return nextLocation.IsEmpty() == false;
    }

    public static AssetLoadingManager.Assets GetAsset(int id) {
        // Ids UNI_LEVEL (0), UNI_LEVEL - 1 (-1) and any id of 101 or more come from LOCATION0. For
        // example, id 5 goes to LOCATION1.
        if (id == LevelController.UNI_LEVEL || id >= 101 || id == LevelController.UNI_LEVEL - 1) {
            return AssetLoadingManager.Assets.LOCATION0;
        }
        return AssetLoadingManager.Assets.LOCATION1;
    }

    /// <summary>
    /// When mainLocationData is assigned, collections come from the location it resolves to, so the
    /// local array is read only when that field is null.
    /// </summary>
    public Collection[] Collections() {
        if (mainLocationData != null) {
            return mainLocationData.location.Collections();
        } else {
            return collections;
        }
    }
}
