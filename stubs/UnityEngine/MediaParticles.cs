// Stand-in for UnityEngine.ParticleSystem (with its main and emission modules) and ParticleSystemRenderer: no
// particles are simulated or drawn; a system keeps its play state and clock, advanced each frame by the scaled
// frame time times its simulation speed. A non-looping system stops after start delay + duration + lifetime.
namespace UnityEngine
{
    public sealed partial class ParticleSystem : Component, IMediaTicked
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Looping = true;
        [SerializeField] float m_StartDelay;
        [SerializeField] float m_StartLifetime = 5f;
        [SerializeField] float m_SimulationSpeed = 1f;
        [SerializeField] bool m_PlayOnAwake = true;
        [SerializeField] bool m_EmissionEnabled = true;
        [SerializeField] float m_RateOverTime = 10f;
        [SerializeField] ParticleSystemScalingMode m_ScalingMode = ParticleSystemScalingMode.Local;

        bool m_Playing;
        bool m_Paused;
        float m_Elapsed;

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }

        public float duration { get { return m_Duration; } }
        public float playbackSpeed { get { return m_SimulationSpeed; } set { m_SimulationSpeed = value; } }
        public float startLifetime { get { return m_StartLifetime; } set { m_StartLifetime = value; } }
        public ParticleSystemScalingMode scalingMode { get { return m_ScalingMode; } set { m_ScalingMode = value; } }

        public void Play() { Play(true); }

        // Starts from the beginning when stopped, resumes when paused; a playing system goes on.
        public void Play(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (!ps.m_Playing) ps.m_Elapsed = 0f;
                ps.m_Playing = true;
                ps.m_Paused = false;
            }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                if (ps.m_Playing) ps.m_Paused = true;
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem ps in Systems(withChildren))
            {
                ps.m_Playing = false;
                ps.m_Paused = false;
                ps.m_Elapsed = 0f;
            }
        }

        ParticleSystem[] Systems(bool withChildren)
        {
            return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        // ---- engine side ----

        internal override void EngineEnable()
        {
            MediaTicker.Add(this);
            if (m_PlayOnAwake) Play(false);
        }

        internal override void EngineDisable()
        {
            Stop(false);
            MediaTicker.Remove(this);
        }

        void IMediaTicked.Tick()
        {
            if (!m_Playing || m_Paused) return;
            // In this stub the clock always uses scaled frame time, unlike Unity, whose main
            // module can be set to unscaled time.
            m_Elapsed += Time.deltaTime * m_SimulationSpeed;
            // Unity stops a non-looping system when its last particle dies. With no particles
            // here, the stub assumes the last one is born at the end of the duration and lives
            // exactly startLifetime. With the defaults and loop off, that is 0 + 5 + 5 = 10 s,
            // reached after 5 s of scaled time at playbackSpeed 2.
            if (!m_Looping && m_Elapsed >= m_StartDelay + m_Duration + m_StartLifetime)
            {
                m_Playing = false;
                m_Elapsed = 0f;
            }
        }

        public partial struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system) { m_System = system; }

            public bool loop { get { return m_System.m_Looping; } set { m_System.m_Looping = value; } }
            public float startDelayMultiplier { get { return m_System.m_StartDelay; } set { m_System.m_StartDelay = value; } }
            public float startLifetimeMultiplier { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
        }

        public partial struct EmissionModule
        {
            readonly ParticleSystem m_System;

            internal EmissionModule(ParticleSystem system) { m_System = system; }

            public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
            public float rateOverTimeMultiplier { get { return m_System.m_RateOverTime; } set { m_System.m_RateOverTime = value; } }
        }
    }

    public sealed partial class ParticleSystemRenderer : Renderer
    {
    }

    public enum ParticleSystemScalingMode
    {
        Hierarchy = 0,
        Local = 1,
        Shape = 2
    }
}
