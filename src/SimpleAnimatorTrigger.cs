using UnityEngine;

/// <summary>
/// Sets an animator trigger when the dog enters this zone.
/// </summary>
public class SimpleAnimatorTrigger : MonoBehaviour
{
    public Animator animator;
    public string triggerName = "Open";

    public virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject == Singleton<PlayerController>.Instance.gameObject)
        {
            animator.SetTrigger(triggerName);
        }
    }
}
