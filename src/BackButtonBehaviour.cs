/*
 * Handles the Escape key. Window show and hide events keep a stack of open windows. In the main
 * scene, Escape hides the top window, or else closes an open item panel, or else opens the pause
 * panel. In the two start scenes, Escape hides the location choice window if it is open and
 * otherwise quits. Awake registers every method marked with the event handler attribute with the
 * dispatcher through reflection.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Procceds back button and close all windows
/// </summary>
public class BackButtonBehaviour : MonoBehaviour
{
    private const string MAIN_SCENE = "Main";
    private const string BEGIN = "_Begin";
    private const string FIRST = "FirstScene";

    private System.Collections.Generic.Stack<IWindow> windowsStack = new System.Collections.Generic.Stack<IWindow>();

    private void Awake()
    {
        Subscribe();
    }

    [ExEvent.ExEventHandler(typeof(UIEvents.OnWindowShow))]
    public void OnWindowShow(UIEvents.OnWindowShow e)
    {
        // Each shown window is pushed, so the top is the most recently shown window still tracked.
        windowsStack.Push(e.type);
    }

    [ExEvent.ExEventHandler(typeof(UIEvents.OnWindowHide))]
    public void OnWindowHide(UIEvents.OnWindowHide e)
    {
        if (!windowsStack.Any()) return;

        // Only the top is popped; a hide event for a window lower down leaves the stack unchanged.
        if (windowsStack.Peek() == e.type)
            windowsStack.Pop();
    }

    private void Subscribe()
    {
        // Public and non-public, instance and static methods are scanned, so a new handler only
        // needs the attribute.
        var methods = GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.FlattenHierarchy);
        for (int i = 0; i < methods.Length; i++)
        {
            var attributes = (ExEvent.ExEventHandler[])methods[i].GetCustomAttributes(typeof(ExEvent.ExEventHandler), true);
            if (attributes.Length > 0)
            {
                for (int j = 0, l = attributes.Length; j < l; j++)
                {
                    // One registration is made per attribute, with this instance as the target the
                    // method is invoked on.
                    ExEvent.EventDispatcher.Instance.RegisterMessageHandler(
                        attributes[j].Event, attributes[j].OnlyIfEnabled,
                        this, methods[i]);
                }
            }
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MAIN_SCENE.Equals(SceneManager.GetActiveScene().name))
            {
                // While the tutorial runs, Escape is ignored if the location choice window is
                // open.
                if (LevelController.ISTutorialStarted() && Singleton<LocationChoiseWindow>.Instance.gameObject.activeInHierarchy)
                {
                    return;
                }

                GameBackButton();
                return;
            }


            if (BEGIN.Equals(SceneManager.GetActiveScene().name) || FIRST.Equals(SceneManager.GetActiveScene().name))
            {
                if (Singleton<LocationChoiseWindow>.Instance.gameObject.activeInHierarchy)
                {
                    Singleton<LocationChoiseWindow>.Instance.Hide();
                    return;
                }

                ApplicationController.Quit();

                return;
            }
        }
    }

    private void GameBackButton()
    {
        // Escape does nothing while a loading screen is up.
        if (LoadingScreen.IS_LOADING_NOW)
            return;

        if (windowsStack.Any())
        {
            var currentWindow = windowsStack.Peek();
            // The stack is not popped here; popping is left to OnWindowHide.
            currentWindow.Hide();
        }
        else
        {
            if (Singleton<ItemPanelController>.Instance.IsOpened())
            {
                Singleton<ItemPanelController>.Instance.Close(false);
            }
            else if (!PausePanel.Instance.pauseGO.activeInHierarchy)
                PausePanel.Instance.pauseButton.OnClick();
        }
    }
}
