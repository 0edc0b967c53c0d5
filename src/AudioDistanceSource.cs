/*
 * Plays a sound whose volume falls off linearly with distance from the dog's current-frame
 * position, and switches the AudioSource off beyond a margin past the audible range. Awake starts
 * the clip after one second, or disables everything when auto-play is off or no clip is set.
 * StartPlay turns it back on, and the component shuts itself off once the clip stops.
 */
using UnityEngine;

public class AudioDistanceSource : MonoBehaviour
{
    public float maxDistance;
    public AudioSource source;
    private float maxDistanceEnabled;
    public float maxValue = 1;
    public bool AutoPlayDisabled;

    private void Awake()
    {
        // Three units beyond maxDistance the source is disabled; inside that band it stays enabled
        // but silent, which avoids toggling right at the edge.
        maxDistanceEnabled = maxDistance + 3;

        source.volume = 0;
        source.Stop();
        if (AutoPlayDisabled)
        {
            enabled = false;
            source.enabled = false;
            return;
        }

        if (source.clip == null)
        {
            source.enabled = false;
            enabled = false;
        }
        else
        {
            source.PlayDelayed(1);
        }
    }

    /// <summary>
    /// Shared scratch value for all instances, rewritten in every Update.
    /// </summary>
    static float distance = 0;

    private void Update()
    {
        // A source switched off for distance is not playing either; it comes back in range below.
        if (source.enabled && !source.isPlaying)
        {
            source.enabled = false;
            enabled = false;
            return;
        }

         distance = Vector3.Distance(DogBehaviour.DOG_POS_IN_CURRENT_FRAME, transform.position);
        
        if (distance > maxDistanceEnabled)
        {
            if (source.enabled)
                source.enabled = false;
            return;
        }
        else if(distance < maxDistanceEnabled)
        {
            if(!source.enabled)
                source.enabled = true;
        }

        if (distance > maxDistance)
        {
            source.volume = 0;
            return;
        }
        // With maxDistance 10, maxValue 1 and distance 4, the volume is 1 - 0.4 = 0.6.
        source.volume = maxValue - distance / maxDistance * maxValue;
    }

    public void StartPlay(AudioClip clip)
    {
        enabled = true;
        source.enabled = true;
        source.clip = clip;
        source.Play();
        Update();
    }

    public void StartPlay()
    {
        enabled = true;
        source.enabled = true;
        source.Play();
        Update();
    }

    public void Stop()
    {
        source.Stop();
        enabled = false;
    }
}
