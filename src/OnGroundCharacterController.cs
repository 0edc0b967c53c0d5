using Spine.Unity;
using UnityEngine;

/// <summary>
/// The man standing by the portal: anim is his skeleton; StartTalk plays "Talk" for talkTime
/// seconds, then "Idle".
/// </summary>
public class OnGroundCharacterController : Singleton<OnGroundCharacterController>
{
    public SkeletonAnimation anim;
    public float talkTime = 2f;

    public OnGroundCharacterController()
    {
        instance = this;
    }

    public void StartTalk()
    {
        anim.AnimationName = "Talk";
        CancelInvoke("StopTalk");
        Invoke("StopTalk", talkTime);
    }

    private void StopTalk()
    {
        anim.AnimationName = "Idle";
    }
}
