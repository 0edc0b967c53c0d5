using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the tutorial location's stages in order. The current stage's arrow leads to its trigger;
/// the trigger starts it (STARTED, arrowSecondStage, the start text in the cloud); map stages then
/// show the map screen and finish on its click, others finish when the cloud is closed; the end
/// text shows with arrowThirdStage, and closing it raises FINISHED and makes the next stage current.
/// </summary>
public class TutorialSceneController : Singleton<TutorialSceneController>
{
    public enum TutorialState
    {
        STARTED,
        FINISHED
    }

    public static bool NPC_HIDE;

    public static event Action<TutorialSceneTypes, TutorialState> OnSceneTutorialStateChange;

    public List<TutorialSceneStage> stages = new List<TutorialSceneStage>();
    public TutorialSceneCloud cloud;

    private int currentStage;
    private bool started;
    private Action afterCloud;

    public TutorialSceneController()
    {
        instance = this;
    }

    private TutorialSceneStage Stage
    {
        get { return currentStage < stages.Count ? stages[currentStage] : null; }
    }

    private void Start()
    {
        SetActive(Stage == null ? null : Stage.arrow, true);
    }

    public void OnTrigger(TutorialSceneTypes type)
    {
        if (Stage == null || started || Stage.type != type)
        {
            return;
        }
        started = true;
        TutorialSceneStage stage = Stage;
        SetActive(stage.arrow, false);
        SetActive(stage.arrowSecondStage, true);
        ItemPanelController.blockAnything = stage.BlockedInventory;
        if (!string.IsNullOrEmpty(stage.itemGUID))
        {
            Vector3 dog = DogBehaviour.DOG_POS_IN_CURRENT_FRAME;
            ItemsController.Instance.SpawnFreeUseableItems(stage.itemGUID, dog.x, dog.y);
        }
        Raise(stage.type, TutorialState.STARTED);
        if (stage.haveStartDialog && !string.IsNullOrEmpty(stage.startTexts))
        {
            ShowCloud(stage, stage.startTexts, AfterStart);
        }
        else
        {
            AfterStart();
        }
    }

    private void AfterStart()
    {
        TutorialSceneTypes type = Stage.type;
        if (type == TutorialSceneTypes.ONLY_SHOW_PORTAL || type == TutorialSceneTypes.GIVE_PART_PORTAL || type == TutorialSceneTypes.SECOND_ITEM_MAN_DIALOG)
        {
            TouchBehaviour.Instance.HideCircle();
            Singleton<TutorialSceneMapScreen>.Instance.Show(type);
            return;
        }
        FinishStage();
    }

    /// <summary>
    /// The map screen's second click ends its stage.
    /// </summary>
    public void OnMapClick()
    {
        if (started)
        {
            FinishStage();
        }
    }

    private void FinishStage()
    {
        TutorialSceneStage stage = Stage;
        SetActive(stage.arrowSecondStage, false);
        if (!string.IsNullOrEmpty(stage.endTexts))
        {
            SetActive(stage.arrowThirdStage, true);
            ShowCloud(stage, stage.endTexts, CompleteStage);
        }
        else
        {
            CompleteStage();
        }
    }

    private void CompleteStage()
    {
        TutorialSceneStage stage = Stage;
        SetActive(stage.arrowThirdStage, false);
        ItemPanelController.blockAnything = false;
        started = false;
        currentStage++;
        Raise(stage.type, TutorialState.FINISHED);
        if (Stage != null)
        {
            SetActive(Stage.arrow, true);
        }
    }

    /// <summary>
    /// The cloud shows at the stage's cloudPosition, turned toward its DialogNPC, with its
    /// full-screen catcher on (also when the cloud is still shown from the last text).
    /// </summary>
    private void ShowCloud(TutorialSceneStage stage, string text, Action next)
    {
        afterCloud = next;
        Singleton<TutorialSceneCloudDisabler>.Instance.gameObject.SetActive(true);
        bool flip = stage.DialogNPC == null || stage.DialogNPC.position.x < stage.cloudPosition.x;
        cloud.InitAndShow(text, stage.cloudPosition, flip);
        if (stage.dialogSounder != null)
        {
            stage.dialogSounder.Play();
        }
    }

    /// <summary>
    /// A tap on the cloud disabler closes the cloud and goes on with the stage.
    /// </summary>
    public void OnCloudClick()
    {
        if (Stage != null && Stage.dialogSounder != null)
        {
            Stage.dialogSounder.Stop();
        }
        cloud.Hide();
        StartCoroutine(DisableCloud());
        Action next = afterCloud;
        afterCloud = null;
        if (next != null)
        {
            next();
        }
    }

    private IEnumerator DisableCloud()
    {
        yield return new WaitForSeconds(cloud.animation["Hide"].length);
        // A cloud shown again meanwhile (afterCloud set) stays.
        if (afterCloud == null)
        {
            cloud.gameObject.SetActive(false);
        }
    }

    private static void SetActive(GameObject go, bool value)
    {
        if (go != null)
        {
            go.SetActive(value);
        }
    }

    private static void Raise(TutorialSceneTypes type, TutorialState state)
    {
        if (OnSceneTutorialStateChange != null)
        {
            OnSceneTutorialStateChange(type, state);
        }
    }
}
