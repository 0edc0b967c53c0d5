// Stand-in for UnityEngine.Audio.AudioMixerSnapshot: a mixer state; TransitionTo makes it the active one.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        private readonly AudioMixer m_Mixer;

        internal AudioMixerSnapshot(AudioMixer mixer, string name)
        {
            m_Mixer = mixer;
            this.name = name;
        }

        /// <summary>Takes effect at once: no fade is heard here.</summary>
        public void TransitionTo(float timeToReach)
        {
            m_Mixer.activeSnapshot = this;
        }
    }
}
