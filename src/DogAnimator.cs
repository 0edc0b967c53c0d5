using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// The dog's skeleton animations: the base skeleton, the animation names by DogAnimations and the
/// facing (a negative x scale means flipped to the left).
/// </summary>
public class DogAnimator : MonoBehaviour
{
    public SkeletonAnimation baseAnimations;

    private Dictionary<DogAnimations, string> animationDictionary;

    /// <summary>
    /// Each DogAnimations value is named in the skeleton as the value itself.
    /// </summary>
    public Dictionary<DogAnimations, string> _DogAnimationDictionary()
    {
        if (animationDictionary == null)
        {
            animationDictionary = new Dictionary<DogAnimations, string>(new DogAnimationsComparer());
            foreach (DogAnimations animation in Enum.GetValues(typeof(DogAnimations)))
            {
                animationDictionary[animation] = animation.ToString();
            }
        }
        return animationDictionary;
    }

    public bool FlippedNow()
    {
        return transform.localScale.x < 0;
    }
}
