/*
 * Places a tutorial speech cloud with a localized message and plays its show or hide animation.
 * While the cloud is active, the static NPC_HIDE flag stays set and the disabler singleton is
 * switched on.
 */
using UnityEngine;
using SmartLocalization.Editor;

public class TutorialSceneCloud : MonoBehaviour
{
    public Animation animation;
    public LocalizedText message;
    public SpriteRenderer renderer;


    private void OnEnable()
    {
        TutorialSceneController.NPC_HIDE = true;
        Singleton<TutorialSceneCloudDisabler>.Instance.gameObject.SetActive(true);
    }

    public void InitAndShow(string text, Vector3 position, bool flipXCloud)
    {
        // Activating first runs OnEnable and lets the animation play.
        gameObject.SetActive(true);
        transform.position = position;
        animation.Play("Show");
        message.SetKey(text, false);
        // flipXCloud false gives x scale -1, which mirrors the cloud horizontally.
        transform.localScale = new Vector3(flipXCloud? 1: -1, 1);
        // If the text is a child of the cloud, matching signs cancel, leaving it unmirrored at
        // 0.004 scale.
        message.transform.localScale = new Vector3(flipXCloud ? 0.004f : -0.004f, 0.004f);
    }

    public void Hide()
    {
         animation.Play("Hide");
    }

    private void OnDisable()
    {
        TutorialSceneController.NPC_HIDE = false;
    }
}
