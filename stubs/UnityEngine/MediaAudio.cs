// Stand-in for UnityEngine's AudioClip, AudioSource and AudioListener: nothing reaches a sound device; a source
// keeps its playback position, advanced each frame by the unscaled frame time, so isPlaying ends after the
// clip's length (looping sources play until stopped).
namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        [SerializeField] float m_Length;

        AudioClip() { }

        public float length { get { return m_Length; } }
    }

    public sealed partial class AudioSource : Behaviour, IMediaTicked
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] bool m_Loop;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] float m_Pitch = 1f;
        [SerializeField] bool m_Mute;
        [SerializeField] int m_Priority = 128;
        [SerializeField] bool m_PlayOnAwake = true;

        bool m_Playing;
        bool m_Paused;
        float m_Time;

        public AudioClip clip
        {
            get { return m_Clip; }
            set
            {
                if (ReferenceEquals(m_Clip, value)) return;
                m_Clip = value;
                m_Playing = false;
                m_Paused = false;
                m_Time = 0f;
            }
        }

        public bool loop { get { return m_Loop; } set { m_Loop = value; } }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public int priority { get { return m_Priority; } set { m_Priority = Mathf.Clamp(value, 0, 256); } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        // Starts the clip from the beginning, or resumes it when paused. A disabled source does not play.
        public void Play()
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (m_Clip == null) return;
            if (m_Playing && m_Paused)
            {
                m_Paused = false;
                return;
            }
            m_Playing = true;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_Time = 0f;
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        // ---- engine side ----

        internal override void EngineEnable()
        {
            MediaTicker.Add(this);
            if (m_PlayOnAwake && m_Clip != null) Play();
        }

        // A source that is switched off or whose object goes inactive stops.
        internal override void EngineDisable()
        {
            Stop();
            MediaTicker.Remove(this);
        }

        void IMediaTicked.Tick()
        {
            if (AudioListener.pause) return;
            float dt = Time.unscaledDeltaTime;
            if (!m_Playing || m_Paused) return;
            if (m_Clip == null) { Stop(); return; }
            m_Time += dt * Mathf.Abs(m_Pitch);
            float length = m_Clip.length;
            if (m_Time < length) return;
            if (m_Loop && length > 0f) m_Time %= length;
            else
            {
                m_Playing = false;
                m_Time = 0f;
            }
        }
    }

    public sealed partial class AudioListener : Behaviour
    {
        // Pause for every source (a paused listener holds all sources in place).
        public static bool pause { get; set; }
    }
}
