// Stand-in for UnityEngine.AudioSource: plays a clip in real time (isPlaying until the clip's length passes); no sound is made.
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Playback is only a timer on unscaled frame time: a delay counts down first, and at the
    /// clip's end a looping source wraps while others stop.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_PlayOnAwake = true;
        [SerializeField] private AudioMixerGroup m_OutputAudioMixerGroup;
        private bool m_Playing;
        private float m_Delay;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        public AudioMixerGroup outputAudioMixerGroup
        {
            get { return m_OutputAudioMixerGroup; }
            set { m_OutputAudioMixerGroup = value; }
        }

        /// <summary>Playback position in seconds.</summary>
        public float time { get; set; }

        public bool isPlaying
        {
            get { return m_Playing; }
        }

        /// <summary>Does nothing on a disabled source, as in Unity.</summary>
        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            if (!isActiveAndEnabled || m_Clip == null)
            {
                return;
            }
            m_Playing = true;
            m_Delay = delay;
            time = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Delay = 0f;
            time = 0f;
        }

        private void OnEnable()
        {
            if (m_PlayOnAwake)
            {
                Play();
            }
        }

        private void OnDisable()
        {
            Stop();
        }

        private void Update()
        {
            if (!m_Playing)
            {
                return;
            }
            float dt = Time.unscaledDeltaTime;
            if (m_Delay > 0f)
            {
                m_Delay -= dt;
                if (m_Delay > 0f)
                {
                    return;
                }
                // With 0.05 s of delay left and a 0.1 s frame, the delay goes to -0.05, so the
                // 0.05 s past it is added to time.
                dt = -m_Delay;
                m_Delay = 0f;
            }
            time += dt;
            if (m_Clip == null || time >= m_Clip.length)
            {
                if (m_Clip != null && m_Loop && m_Clip.length > 0f)
                {
                    time = Mathf.Repeat(time, m_Clip.length);
                }
                else
                {
                    Stop();
                }
            }
        }
    }
}
