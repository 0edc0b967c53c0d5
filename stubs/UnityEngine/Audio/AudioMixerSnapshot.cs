// Stand-in for UnityEngine.Audio.AudioMixerSnapshot: a named mixer state; no mix is heard here.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        internal AudioMixerSnapshot(string name)
        {
            this.name = name;
        }

        public void TransitionTo(float timeToReach)
        {
        }
    }
}
