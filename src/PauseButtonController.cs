using UnityEngine;

/// <summary>
/// The pause/unpause button. change marks an icon switch that OnIconChangeForce applies at once
/// (a drag or the dog's death closing the pause) and shows the pause icon again.
/// </summary>
public class PauseButtonController : MonoBehaviour
{
    public static bool change;

    public Animation animation;

    public void OnClick()
    {
        PausePanel pause = PausePanel.Instance;
        if (pause.pauseGO.activeInHierarchy)
        {
            pause.Close(false);
            SetIcon(false);
        }
        else
        {
            pause.ShowPause(false);
            SetIcon(true);
        }
    }

    public void OnIconChangeForce()
    {
        if (!change)
        {
            return;
        }
        change = false;
        SetIcon(false);
    }

    private void SetIcon(bool paused)
    {
        PausePanel.Instance.buttonPause.SetActive(!paused);
        PausePanel.Instance.ButtonUnpause.SetActive(paused);
    }
}
