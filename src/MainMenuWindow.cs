using UnityEngine;

/// <summary>
/// The main menu of the "_Begin" scene: it stays disabled until the first load ends, and starting
/// a game closes it and goes to the loading screen.
/// </summary>
public class MainMenuWindow : Singleton<MainMenuWindow>
{
    /// <summary>
    /// Set once a game is started; the menu takes no more input.
    /// </summary>
    public bool waitCloseTrigger;

    protected override void Awake()
    {
        instance = this;
        enabled = false;
    }

    /// <summary>
    /// The end of the first load: the main menu comes up.
    /// </summary>
    public static void StartMainMenu()
    {
        Instance.waitCloseTrigger = false;
        Instance.enabled = true;
    }

    /// <summary>
    /// Starts the chosen location's load through the loading screen.
    /// </summary>
    public void StartLoad()
    {
        if (waitCloseTrigger)
        {
            return;
        }
        waitCloseTrigger = true;
        enabled = false;
        SceneChanger.instance.GoToLoadinScene();
    }
}
