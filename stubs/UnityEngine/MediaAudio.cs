// Stand-in for UnityEngine's AudioClip, AudioSource and AudioListener: nothing reaches a sound device; a source
// keeps its playback position, advanced each frame by the unscaled frame time, so isPlaying ends after the
// clip's length (looping sources play until stopped).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        [SerializeField] float m_Length;
        [SerializeField] int m_Frequency = 44100;
        [SerializeField] int m_Channels = 2;

        AudioClip() { }

        public float length { get { return m_Length; } }
        public int frequency { get { return m_Frequency; } }
        public int channels { get { return m_Channels; } }
        public int samples { get { return (int)(m_Length * m_Frequency); } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Frequency = frequency;
            clip.m_Channels = channels;
            clip.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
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
        // Seconds left of each PlayOneShot still sounding.
        readonly List<float> m_OneShots = new List<float>();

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
        public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
        public bool mute { get { return m_Mute; } set { m_Mute = value; } }
        public int priority { get { return m_Priority; } set { m_Priority = Mathf.Clamp(value, 0, 256); } }
        public bool playOnAwake { get { return m_PlayOnAwake; } set { m_PlayOnAwake = value; } }

        public bool isPlaying { get { return (m_Playing && !m_Paused) || m_OneShots.Count > 0; } }

        // Playback position in seconds within the clip.
        public float time
        {
            get { return m_Time; }
            set { m_Time = Mathf.Clamp(value, 0f, m_Clip != null ? m_Clip.length : 0f); }
        }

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
            m_OneShots.Clear();
        }

        public void Pause()
        {
            if (m_Playing) m_Paused = true;
        }

        public void UnPause() { m_Paused = false; }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        // Plays the clip once beside the current one; isPlaying stays true while it sounds.
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }
            if (!isActiveAndEnabled)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            if (clip.length > 0f) m_OneShots.Add(clip.length);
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
            for (int i = m_OneShots.Count - 1; i >= 0; i--)
            {
                m_OneShots[i] -= dt;
                if (m_OneShots[i] <= 0f) m_OneShots.RemoveAt(i);
            }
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
        static float s_Volume = 1f;

        // Master volume and pause for every source (a paused listener holds all sources in place).
        public static float volume { get { return s_Volume; } set { s_Volume = Mathf.Clamp01(value); } }
        public static bool pause { get; set; }
    }
}
