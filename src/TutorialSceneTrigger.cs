/*
 * Reports its tutorial type to the tutorial controller when the player's object enters this 2D
 * trigger.
 */
using UnityEngine;

public class TutorialSceneTrigger : MonoBehaviour
{
    public TutorialSceneTypes type;

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == Singleton<PlayerController>.Instance.gameObject)
        {
            Singleton<TutorialSceneController>.Instance.OnTrigger(type);
        }
    }
}
