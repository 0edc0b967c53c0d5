using UnityEngine;

/// <summary>
/// A tutorial NPC's voice: a random clip of its own while its dialog cloud shows.
/// </summary>
public class NPCSounder : MonoBehaviour
{
    public AudioSource source;
    public AudioClip[] clips;

    public void Play()
    {
        source.clip = clips[Random.Range(0, clips.Length)];
        source.Play();
    }

    public void Stop()
    {
        source.Stop();
    }
}
