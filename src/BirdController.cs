/*
 * Drives one bird: a legacy Animation clip moves it while an Animator plays its own state. Each
 * SetAnim first gives the Animator a shared controller if it has none. That controller is loaded
 * from Resources once and cached in a static field.
 */
using UnityEngine;

public class BirdController : MonoBehaviour
{
    public Animation animation;
    public Animator BirdAnimator;
    public SpriteRenderer spriteRenderer;

    private static RuntimeAnimatorController cachedAnimator;

	public bool imageAnim = false;

    void OnFinish()
    {
    }

    private void SetAnimator()
    {
        if (BirdAnimator.runtimeAnimatorController == null)
        {
            BirdAnimator.runtimeAnimatorController = GetAnimator();
        }
    }

    public void SetAnim(bool flip, string name, string birdAnim)
    {
        SetAnimator();
        animation.Play(name);
        Vector3 scale = transform.localScale;
        // Keeps the size but sets the sign: flip true faces +x and false mirrors to -x, whatever
        // sign the prefab had.
        scale.x = Mathf.Abs(scale.x) * (flip ? 1 : -1);
        transform.localScale = scale;
        BirdAnimator.Play(birdAnim);
    }

    public void SetAnim(string birdANim)
    {
        SetAnimator();
        BirdAnimator.Play(birdANim);
    }

    public static RuntimeAnimatorController GetAnimator()
    {
        if (cachedAnimator == null)
        {
            cachedAnimator = Resources.Load<RuntimeAnimatorController>("BirdsAnimations/MainWindowBirdAnim");
        }
        return cachedAnimator;
    }
    public void DestroyMe()
    {
        Destroy(gameObject);
    }

    public void EnableImageAnim()
    {
        spriteRenderer.sortingOrder = 1;
    }
}
