using UnityEngine;

/// <summary>
/// The location's portal: a ground slot per part (in partsPrefabs order), the full portal's sprite
/// and effects, and the place shown while it is not full.
/// </summary>
public class LevelPortalBehaviour : Singleton<LevelPortalBehaviour>
{
    public GameObject[] PartsOnGround;
    public GameObject fullPortalSprite;
    public GameObject[] fullPortalEffects;
    public GameObject notFullPortalPlace;

    protected override void Awake()
    {
        instance = this;
    }
}
