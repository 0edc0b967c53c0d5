// Stand-in for UnityEngine.AudioClip: a named sound with a length; no samples are kept.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = (float)lengthSamples / frequency;
            return clip;
        }
    }
}
