/*
 * Loops the food-is-coming animation between two frames while the component is enabled, counting
 * 30 frames per second. StartLoop enables it. StopLoop lets the track run past the end frame and
 * play the end sound once. OnFinishEatAnimation disables it and calls CreateMisk only if the loop
 * start was reached.
 */
using Spine;
using UnityEngine;

[RequireComponent(typeof(DogAnimator))]
public class DogFoodAnimLooper : Singleton<DogFoodAnimLooper>
{
	private DogAnimator animator;

	public int startLoopFrame;

	public int endLoopFrame;

	private float startTime;

	private float endTime;

	private bool loop;

	private bool firstLoop;

	private bool spawnMisk;

	private bool endSound;

	public DogFoodAnimLooper()
	{
		Singleton<DogFoodAnimLooper>.Instance = this;
	}

	private void Start()
	{
		animator = GetComponent<DogAnimator>();
		startTime = startLoopFrame / 30f;
		endTime = endLoopFrame / 30f;
		// Starts disabled, so Update does nothing until StartLoop. Example: startLoopFrame 45
		// gives a startTime of 1.5 seconds.
		enabled = false;
	}

	private void Update()
	{
		if (animator.baseAnimations.AnimationName == animator._DogAnimationDictionary()[DogAnimations.FoodIsComing])
		{
			if (animator.baseAnimations.state.GetCurrent(0).TrackTime >= endTime)
			{
				if (loop)
				{
					animator.baseAnimations.state.GetCurrent(0).TrackTime = startTime;
				}
				else if (endSound && DogsController.currentSkeleton.soundEatEnd != null)
				{
					SoundsController.instance.PlaySound(DogsController.currentSkeleton.soundEatEnd, false);
					endSound = false;
				}
			}
			// Runs once per StartLoop, the first time the track reaches the loop start. It marks
			// that OnFinishEatAnimation should call CreateMisk and starts the looping eat-idle
			// sound.
			if (firstLoop && animator.baseAnimations.state.GetCurrent(0).TrackTime >= startTime)
			{
				spawnMisk = true;
				firstLoop = false;
				if (DogsController.currentSkeleton.soundEatIdle != null)
				{
					SoundsController.instance.PlaySound(DogsController.currentSkeleton.soundEatIdle, true);
				}
			}
		}
	}

	public void OnFinishEatAnimation()
	{
		enabled = false;
		if (spawnMisk)
		{
			Singleton<AutoEatController>.Instance.CreateMisk();
			spawnMisk = false;
		}
	}

	public void StartLoop()
	{
		loop = true;
		enabled = true;
		firstLoop = true;
		spawnMisk = false;
		endSound = true;
	}

	public void StopLoop()
	{
		loop = false;
	}
}
