// Stand-in for UnityEngine.Audio.AudioMixer: its named groups and snapshots.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Audio
{
    /// <summary>
    /// Holds the groups and snapshots the host names; FindMatchingGroups keeps each group whose
    /// name contains the text.
    /// </summary>
    public class AudioMixer : Object
    {
        private readonly List<AudioMixerGroup> m_Groups = new List<AudioMixerGroup>();
        private readonly List<AudioMixerSnapshot> m_Snapshots = new List<AudioMixerSnapshot>();

        /// <summary>Host helper: a mixer with the named groups and snapshots.</summary>
        public static AudioMixer Create(string name, IEnumerable<string> groups, IEnumerable<string> snapshots)
        {
            AudioMixer mixer = new AudioMixer();
            mixer.name = name;
            foreach (string g in groups)
            {
                mixer.m_Groups.Add(new AudioMixerGroup(g));
            }
            foreach (string s in snapshots)
            {
                mixer.m_Snapshots.Add(new AudioMixerSnapshot(s));
            }
            return mixer;
        }

        public AudioMixerSnapshot FindSnapshot(string name)
        {
            return m_Snapshots.FirstOrDefault(s => s.name == name);
        }

        public AudioMixerGroup[] FindMatchingGroups(string subPath)
        {
            return m_Groups.Where(g => g.name.Contains(subPath)).ToArray();
        }
    }
}
