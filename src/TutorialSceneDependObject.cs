/*
 * Shows or hides this object as the tutorial scene of its type starts or finishes. It listens to a
 * static event from Awake until OnDestroy, so an inactive object still gets the event.
 */
using System;
using UnityEngine;

public class TutorialSceneDependObject : MonoBehaviour
{
    public TutorialSceneTypes type;
    public Boolean EnableOnStart;
    public Boolean DisableIfFinished;

    private void Awake()
    {
        TutorialSceneController.OnSceneTutorialStateChange += OnSceneTutorialStateChange;

        // An object marked to enable on start begins hidden and is shown once its tutorial starts
        // or finishes.
        if (EnableOnStart)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnSceneTutorialStateChange(TutorialSceneTypes type, TutorialSceneController.TutorialState state)
    {
        if (type != this.type)
        {
            return;
        }
        if (EnableOnStart)
        {
            if (state == TutorialSceneController.TutorialState.STARTED || state == TutorialSceneController.TutorialState.FINISHED)
            {
                gameObject.SetActive(true);
            }
        }
        // This check runs after the enable check, so with both flags set a finished state leaves
        // the object hidden.
        if (DisableIfFinished)
        {
            if (state == TutorialSceneController.TutorialState.FINISHED)
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        TutorialSceneController.OnSceneTutorialStateChange -= OnSceneTutorialStateChange;
    }
}
