/*
 * For the Shop type, clears the attachments of two named slots on the Spine skeleton at Start so
 * those slots draw nothing; other types change nothing.
 */
using Spine.Unity;
using UnityEngine;

public enum FixSpineSlotsType
{
    Shop
}

public class FixSpineSlots : MonoBehaviour
{
    [SerializeField]
    SkeletonAnimation _skeletonAnimation;
    [SerializeField]
    FixSpineSlotsType _type;

	// Use this for initialization
	void Start ()
    {
        if (_type == FixSpineSlotsType.Shop)
        {
            _skeletonAnimation.skeleton.FindSlot("PNG/Viv").Attachment = null;
            _skeletonAnimation.skeleton.FindSlot("PNG/Viv_Shad").Attachment = null;
        }
    }
}
