/*
 * Scales an AudioSource's volume by an AnimationCurve of proximity to the dog transform, checked
 * each physics step. It disables the source beyond a three-unit margin past maxDistance. OnEnable
 * fills in the dog transform from the player controller when none is assigned, which FixedUpdate
 * needs. StartPlay enables and plays the source and applies the volume at once.
 */
using UnityEngine;

public class AudioSourceDistanceBeacon : MonoBehaviour
{
    private Transform cachedTransform;
    public Transform dogTransform;
    public float maxDistance;
    public AudioSource source;
    public AnimationCurve curve;
    private float maxDistanceEnabled;
    public float maxValue = 1;

    private void Start()
    {
        maxDistanceEnabled = maxDistance + 3;

        source.volume = 0;
        source.Stop();
        source.PlayDelayed(1);
        if (source.clip == null)
        {
            source.enabled = false;
        }
    }

	private void OnEnable(){
		cachedTransform = transform;
		if (dogTransform == null)
			dogTransform = Singleton<PlayerController>.Instance.transform;
	}

    private void FixedUpdate()
    {
        float distance = Vector3.Distance(dogTransform.position, cachedTransform.position);
        
        if (distance > maxDistanceEnabled)
        {
            if (source.enabled)
                source.enabled = false;
            return;
        }
        else if (distance < maxDistanceEnabled)
        {
            if (!source.enabled)
                source.enabled = true;
        }

        if (distance > maxDistance)
        {
            source.volume = 0;
            return;
        }
        // Runs from 0 at maxDistance to 1 at the beacon; with maxDistance 20 and distance 5 the
        // curve is read at 0.75.
        float lenth = 1 - distance / maxDistance;
        source.volume = curve.Evaluate(lenth) * maxValue;
    }

    public void StartPlay(AudioClip clip)
    {
        source.enabled = true;
        source.clip = clip;
        source.Play();
        FixedUpdate();
    }

    public void StartPlay()
    {
        source.enabled = true;
        source.Play();
        FixedUpdate();
    }
}
