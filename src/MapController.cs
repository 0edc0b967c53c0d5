using System;
using System.Collections;
using ExEvent;
using PCGeneration;
using UnityEngine;

/// <summary>
/// Builds the location's map after OnLoad: a grid of blocks MAP_WIDTH wide and MAP_HEIGTH deep
/// (map cell (x, y) at world (x, y), y from 0 down), then the template's objects, the hidden items
/// and the walls. Progress goes from 50 to 100 and LoadingScreen.loadedMap is set at the end.
/// </summary>
public class MapController : EventBehaviour
{
    private const int ROWS_PER_FRAME = 10;

    public static MapController Instance { get; private set; }

    public static int MAP_WIDTH;
    public static int MAP_HEIGTH;

    private static FilledBlockController[,] blocks = new FilledBlockController[0, 0];

    public float loadingProgress;

    public MapController()
    {
        Instance = this;
    }

    [ExEventHandler(typeof(ApplicationEvents.OnLoad))]
    public void OnLoad(ApplicationEvents.OnLoad e)
    {
        StartCoroutine(Build());
    }

    private IEnumerator Build()
    {
        AbstractLocationData location = LevelController.currentLevelData;
        MAP_WIDTH = location.Width;
        MAP_HEIGTH = location.Height;
        blocks = new FilledBlockController[MAP_WIDTH, MAP_HEIGTH];
        loadingProgress = 50f;
        for (int row = 0; row < MAP_HEIGTH; row++)
        {
            for (int x = 0; x < MAP_WIDTH; x++)
            {
                GameObject go = new GameObject("Block " + x + " " + -row);
                go.transform.SetParent(Singleton<Map>.Instance.transform);
                go.transform.position = new Vector3(x, -row, 0f);
                FilledBlockController block = go.AddComponent<FilledBlockController>();
                block.x = x;
                block.y = -row;
                blocks[x, row] = block;
            }
            if ((row + 1) % ROWS_PER_FRAME == 0)
            {
                loadingProgress = 50f + 40f * (row + 1) / MAP_HEIGTH;
                yield return null;
            }
        }
        loadingProgress = 90f;
        yield return null;

        PreCreatedLocationData preCreated = location as PreCreatedLocationData;
        if (preCreated != null)
        {
            preCreated.template.Spawn();
            foreach (ItemCountEntry entry in preCreated.items)
            {
                for (int i = 0; i < entry.count; i++)
                {
                    entry.item.Spawn(UnityEngine.Random.Range(0, MAP_WIDTH), -UnityEngine.Random.Range(0, MAP_HEIGTH));
                }
            }
        }
        Singleton<AdminWallController>.Instance.SpawnWalls();

        if (location.sleepAfterGenerate || SleepController.SleepDogAfterLoad)
        {
            Singleton<SleepController>.Instance.Sleep();
        }
        loadingProgress = 100f;
        LoadingScreen.loadedMap = true;
    }

    /// <summary>
    /// The block at map cell (x, y), or null where there is none.
    /// </summary>
    public static FilledBlockController getBC(int x, int y)
    {
        if (x < 0 || x >= blocks.GetLength(0) || -y < 0 || -y >= blocks.GetLength(1))
        {
            return null;
        }
        return blocks[x, -y];
    }

    /// <summary>
    /// Removes the blocks within radius cells of center and then calls onExplode. The other flags
    /// belong to the full game's explosion (its effects, damage and sounds), which this map does
    /// not draw; clearBlocks false leaves the blocks.
    /// </summary>
    public void ExplodeZone(int radius, Vector2 center, bool withEffects, bool damageDog, Action onExplode, bool withSound, bool shakeCamera, bool dropStones, bool clearBlocks)
    {
        int cx = Mathf.RoundToInt(center.x);
        int cy = Mathf.RoundToInt(center.y);
        if (clearBlocks)
        {
            for (int x = cx - radius; x <= cx + radius; x++)
            {
                for (int y = cy - radius; y <= cy + radius; y++)
                {
                    FilledBlockController block = getBC(x, y);
                    if (block != null && (x - cx) * (x - cx) + (y - cy) * (y - cy) <= radius * radius)
                    {
                        blocks[x, -y] = null;
                        Destroy(block.gameObject);
                    }
                }
            }
        }
        if (onExplode != null)
        {
            onExplode();
        }
    }
}
