// Stand-in for UnityEngine.Audio.AudioMixerGroup: a named output of a mixer.
namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
        internal AudioMixerGroup(string name)
        {
            this.name = name;
        }
    }
}
