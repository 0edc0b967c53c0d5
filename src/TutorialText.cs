/*
 * Plays a scale-in animation each time the text is enabled and a reverse animation on request;
 * OnEndReverseScale deactivates the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour
{
    public Animator animator;
    public Text text;
    public SmartLocalization.Editor.LocalizedText localizedText;

    void OnEnable()
    {
        StartScale();
    }

    public void StartScale()
    {
        animator.Play("TutorialTextScale");
    }

    public void StartReverseScale()
    {
        animator.Play("TutorialReverseScale");
    }

    public void OnEndReverseScale()
    {
        gameObject.SetActive(false);
    }
}
