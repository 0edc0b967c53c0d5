/*
 * Fades an AudioSource by its distance from the dog, making it silent beyond maxDistance, and
 * keeps non-tree sources cycling through random clips. Tree sources play a clip once, started
 * through StartPlay.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class RandomAudioSourceDistance : MonoBehaviour
{
    public bool autoWork = true;
    public Transform dogTransform;
    public float maxDistance;
    public AudioSource source;
    private static float distance;
    public AudioClip[] randomClips;

    public bool isTreeSource;

    void OnEnable()
    {
        if (dogTransform == null)
            dogTransform = Singleton<PlayerController>.Instance.transform;
    }

    void Update()
    {
        // A tree source stays quiet once its clip ends; any other picks a new random clip below.
        if (!source.isPlaying && isTreeSource)
            return;

        if (Time.timeScale == 0f)
            return;

        if (dogTransform == null)
            return;

        // Distance is measured from DogBehaviour.DOG_POS_IN_CURRENT_FRAME; dogTransform only stops
        // the update when it is null.
        distance = Vector3.Distance(DogBehaviour.DOG_POS_IN_CURRENT_FRAME, transform.position);
        if (distance > maxDistance)
        {
            source.volume = 0f;
            return;
        }
        // Volume falls linearly: with maxDistance 10 and distance 4, it is 1 - 0.4 = 0.6.
        source.volume = 1f - distance / maxDistance;

        if (isTreeSource)
            return;

        if (!source.isPlaying)
        {
            source.clip = randomClips[Random.Range(0, randomClips.Length)];
            source.Play();
        }
    }

    public void StartPlay(AudioClip clip)
    {
        source.clip = clip;
        source.Play();
        // Calling Update right away sets the volume before the first frame.
        Update();
    }

    public void StartPlay()
    {
        source.clip = randomClips[Random.Range(0, randomClips.Length)];
        source.Play();
        if (!isTreeSource)
            Update();
    }
}
