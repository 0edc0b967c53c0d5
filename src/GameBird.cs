/*
 * Moves a pooled bird sideways along a sine or cosine wave and deactivates it once it leaves the
 * strip between x -1 and 61. Birds flagged isBird add progress to the LOOK_FOR_BIRD achievement
 * condition after they stay on screen for more than 10 seconds while the dog is above y 0.
 */
using UnityEngine;

public class GameBird : MonoBehaviour
{
    #region fields
    public float yOfsset;

    public bool negativeMove;
    public bool cosMove;

    public SpriteRenderer SpriteRenderer;
    public Animator animator;

    public bool isBird;
    #endregion
    #region methods
    public void SetAnimator()
    {
        if (animator.runtimeAnimatorController == null)
            animator.runtimeAnimatorController = BirdController.GetAnimator();
    }
    /// <summary>
    /// Static scratch value shared by all birds; each Update overwrites it before use.
    /// </summary>
    static Vector3 pos;

    bool visible;
    float timeOfVisible;
    public void Update()
    {
        pos = transform.position;

        // x moves one unit per second, to the right when negativeMove is set. y comes from the x
        // before this step: for example, x 4 gives sin(π/2)/2 = 0.5 plus yOfsset, on a wave 16
        // units long.
        pos = (new Vector2(pos.x + (Time.deltaTime * (negativeMove ? 1 : -1)), cosMove ? GetCosPos(pos.x) : GetSinPos(pos.y)));

        if (pos.x < -1 || pos.x > 61)
            gameObject.SetActive(false);

        transform.position = pos;

        if(visible && DogBehaviour.DOG_POS_IN_CURRENT_FRAME.y > 0)
        {
            timeOfVisible += Time.deltaTime;
            if(timeOfVisible > 10)
            {
                AchievementEvents.OnProgressAdd.Call(AchievementConditionTypes.LOOK_FOR_BIRD, 1);
                // Clearing visible makes the progress count once until the bird becomes visible
                // again.
                visible = false;
                timeOfVisible = 0;
            }
        }
    }

    private float GetCosPos(float y)
    {
        return (Mathf.Cos((pos.x/8)* Mathf.PI)/2)+ yOfsset;
    }

    private float GetSinPos(float y)
    {
        return (Mathf.Sin((pos.x / 8) * Mathf.PI) / 2)+ yOfsset;
    }

    public void OnBecameVisible()
    {
        if (!isBird)
            return;
        visible = true;
        timeOfVisible = 0;
    }

    public void OnBecameInvisible()
    {
        if (!isBird)
            return;
        visible = false;
        timeOfVisible = 0;
    }
    #endregion
}
