// Stand-in for UnityEngine.Animation: plays named clips in scaled time; a name with no clip gets a blank one-second clip.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Clips are found by name through m_Names, then by clip name, then the default clip, with one
    /// state cached per name; enabled states advance each frame by scaled time.
    /// </summary>
    public sealed class Animation : Behaviour
    {
        [SerializeField] private AnimationClip m_Animation;
        [SerializeField] private List<AnimationClip> m_Animations = new List<AnimationClip>();
        [SerializeField] private List<string> m_Names = new List<string>();
        private readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

        public AnimationClip clip
        {
            get { return m_Animation; }
            set { m_Animation = value; }
        }

        public bool isPlaying
        {
            get { return m_States.Values.Any(s => s.enabled); }
        }

        public AnimationState this[string name]
        {
            get { return State(name); }
        }

        public AnimationClip GetClip(string name)
        {
            return State(name).clip;
        }

        public bool IsPlaying(string name)
        {
            AnimationState state;
            return m_States.TryGetValue(name, out state) && state.enabled;
        }

        public bool Play()
        {
            return m_Animation != null && Play(m_Animation.name);
        }

        /// <summary>Stops the other clips; a clip already playing goes on from where it is.</summary>
        public bool Play(string animation)
        {
            AnimationState state = State(animation);
            foreach (AnimationState other in m_States.Values)
            {
                if (other != state && other.enabled)
                {
                    other.enabled = false;
                    other.time = 0f;
                }
            }
            state.enabled = true;
            return true;
        }

        /// <summary>Stops and rewinds every clip.</summary>
        public void Stop()
        {
            foreach (AnimationState state in m_States.Values)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }

        public void Sample()
        {
            // No curves are applied here: the pose a clip would set is not rebuilt.
        }

        private AnimationState State(string name)
        {
            AnimationState state;
            if (!m_States.TryGetValue(name, out state))
            {
                int index = m_Names.IndexOf(name);
                AnimationClip found = index >= 0 ? m_Animations[index] : m_Animations.FirstOrDefault(c => c != null && c.name == name);
                if (found == null && m_Animation != null && m_Animation.name == name)
                {
                    found = m_Animation;
                }
                // Unity gives null or false for a name without a clip; here such a name gets a
                // blank one-second clip, so Play returns true.
                state = new AnimationState(found ?? AnimationClip.Create(name, 1f));
                m_States[name] = state;
            }
            return state;
        }

        private void Update()
        {
            foreach (AnimationState state in m_States.Values.Where(s => s.enabled).ToArray())
            {
                state.Advance(Time.deltaTime);
            }
        }
    }
}
