/*
 * Pairs an animation name with an audio clip, as DogAnimation uses it.
 */
using System;
using UnityEngine;

[Serializable]
public class IdleAnimationEntry
{
	public string Animation;

	public AudioClip clip;
}
