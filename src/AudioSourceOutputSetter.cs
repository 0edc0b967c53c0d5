/*
 * On Start, routes the sibling AudioSource to the mixer group for its type, then removes only this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioSourceOutputSetter : MonoBehaviour
{
    public SoundsController.OutputTypes type;

    void Start ()
    {
	    GetComponent<AudioSource>().outputAudioMixerGroup = SoundsController.GetMixerGroup(type);
        Destroy(this);
    }
}
