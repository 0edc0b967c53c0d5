using System.Collections;
using UnityEngine;

/// <summary>
/// Sits on the root of the first scene's loader (beside the loading screen) and keeps it through
/// scene loads. At the game's start it runs the first load; later it brings the loading screen
/// back for a location load.
/// </summary>
public class SceneChanger : MonoBehaviour
{
    public static SceneChanger instance;

    void Awake()
    {
        instance = this;
        LoadingScreen.FIRSTLOAD = true;
        DontDestroyOnLoad(transform.root.gameObject);
    }

    /// <summary>
    /// Starts the first load one frame in, after LoadingScreen.Start has run.
    /// </summary>
    IEnumerator Start()
    {
        yield return null;
        LoadingScreen.StartLoading();
    }

    /// <summary>
    /// Shows the loading screen again; with FIRSTLOAD off it loads the location LevelController
    /// has set.
    /// </summary>
    public void GoToLoadinScene()
    {
        LoadingScreen.FIRSTLOAD = false;
        LoadingScreen.instance.Start();
    }
}
