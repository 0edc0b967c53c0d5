/*
 * Runs a Spine-animated heal overlay as a singleton. Show activates it and plays "in" or "Idol".
 * The Complete handler then chains "in" or "Action" into "Idol", and "Idol" into a random next
 * clip. Hide either deactivates the overlay at once or plays "Out" with a cure sound and smoke,
 * and the handler deactivates it when "Out" ends. The hiding flag keeps the loop from restarting
 * during the exit.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

public class HealScreenController : Singleton<HealScreenController>
{
    public SkeletonAnimation anim;
    public GameObject smokeAnimator;
    private bool hiding;


    public HealScreenController()
    {
        // The instance is registered at construction, before Unity calls Awake or Start.
        Singleton<HealScreenController>.Instance = this;
    }

    private void Start()
    {
        anim.state.Complete += StateOnComplete;
    }

    private void StateOnComplete(TrackEntry trackEntry)
    {
        var animName = trackEntry.Animation.Name;
        // Random.Range(0, 5) returns an int from 0 to 4, so "Action" follows an "Idol" one time in
        // five.
        if ((!hiding && (animName.Equals("Action") || animName.Equals("in"))))
            anim.state.SetAnimation(0, "Idol", false);
        else if (animName.Equals("Out"))
            this.gameObject.SetActive(false);
        else if ((!hiding && animName.Equals("Idol")))
            anim.state.SetAnimation(0, UnityEngine.Random.Range(0, 5) == 4 ? "Action" : "Idol", false);
    }

    public void Show(bool force)
    {
        // An overlay that is already active keeps its current animation, unless it is hiding.
        if ((this.gameObject == null || base.gameObject.activeSelf && !hiding))
            return;
        hiding = false;
        this.gameObject.SetActive(true);

        // If the Spine state is not built yet, the clip is set through AnimationName instead.
        if (anim.state != null)
            anim.state.SetAnimation(0, force ? "in" : "Idol", false);
        else
        {
            anim.AnimationName = force ? "in" : "Idol";
        }
    }

    public void Hide(bool force)
    {
        try
        {
            hiding = true;
            if (force)
                this.gameObject.SetActive(false);
            else
            {
                if (!this.gameObject.activeSelf)
                    return;
                SoundsController.instance.PlaySound(AudioTypes.CURE, false);
                // AnimationName is cleared before "Out" is queued on track 0.
                anim.AnimationName = null;
                anim.state.SetAnimation(0, "Out", false);
                smokeAnimator.gameObject.SetActive(true);
            }
        }
        catch (Exception e)
        {
            // Any failure while hiding is logged, and the overlay is switched off so it does not
            // stay on screen.
            Debug.LogException(e);
            this.gameObject.SetActive(false);
        }

    }
}
