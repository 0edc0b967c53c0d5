/*
 * Plays an audio source whose volume fades linearly with distance from the player's transform.
 * Playback also skips the first part of the clip.
 */
using UnityEngine;
using UnityEngine.Audio;

public class PersonalCrutchableTractorAudioSource : MonoBehaviour
{
    Transform cachedTransform;
    public Transform dogTransform;
    public float maxDistance;
    public AudioSource source;
    public float delay;

    public float maxVolume = 1f;

    void Start()
    {
        source.Stop();

        source.PlayDelayed(1);

        // This replaces any inspector value for delay. Update then moves playback past the first
        // 0.121 seconds whenever it is earlier.
        delay = 0.121f;
    }


    void OnEnable()
    {
        cachedTransform = transform;

        if (dogTransform == null)
        {
            dogTransform = Singleton<PlayerController>.Instance.transform;
        }
    }

    void Update()
    {
        if (!source.isPlaying)
        {
            return;
        }

        if (source.time < delay)
        {
            source.time = delay;
        }

        if (dogTransform == null || cachedTransform == null)
        {
            return;
        }

        float distance = Vector3.Distance(dogTransform.position, cachedTransform.position);

        if (distance > maxDistance)
        {
            source.volume = 0;
            return;
        }

        // With maxDistance 10 and distance 4, the volume is 0.6 × maxVolume.
        source.volume = (1f - distance / maxDistance) * maxVolume;
    }

    public void StartPlay(AudioClip clip)
    {
        source.clip = clip;
        source.enabled = true;

        source.Play();

        // Calling Update at once sets the volume for the current distance before the next frame.
        Update();
    }

    public void StartPlay()
    {
        source.enabled = true;

        source.Play();

        Update();
    }
}
