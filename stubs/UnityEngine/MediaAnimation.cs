// Stand-in for UnityEngine's AnimationClip, legacy Animation/AnimationState/WrapMode, Animator (its default
// state: the first clip of a RuntimeAnimatorController) and AnimatorStateInfo: no poses are computed; legacy
// states keep their clocks, advanced each frame by the scaled frame time, with the clip lengths and wrap modes
// deciding when they end.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public sealed partial class AnimationClip : Object
    {
        [SerializeField] float m_Length;
        [SerializeField] WrapMode m_WrapMode;

        public AnimationClip() { }

        public float length { get { return m_Length; } }
        public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }
        public bool isLooping { get { return m_WrapMode == WrapMode.Loop || m_WrapMode == WrapMode.PingPong; } }
    }

    // ---- legacy Animation ----

    public sealed partial class AnimationState
    {
        internal readonly Animation m_Owner;
        internal float m_FadeTarget = 1f;
        internal float m_FadeSpeed;

        internal AnimationState(Animation owner, AnimationClip clip, string name)
        {
            m_Owner = owner;
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }

        // The wrap mode in effect: the state's, else the component's, else the clip's; Once when none is set.
        internal WrapMode EffectiveWrap()
        {
            if (wrapMode != WrapMode.Default) return wrapMode;
            if (m_Owner.wrapMode != WrapMode.Default) return m_Owner.wrapMode;
            return clip != null && clip.wrapMode != WrapMode.Default ? clip.wrapMode : WrapMode.Once;
        }

        internal void Start(float fromWeight, float fadeLength)
        {
            if (!enabled) time = 0f;
            enabled = true;
            m_FadeTarget = 1f;
            if (fadeLength > 0f) { weight = fromWeight; m_FadeSpeed = 1f / fadeLength; }
            else { weight = 1f; m_FadeSpeed = 0f; }
        }

        internal void Halt()
        {
            enabled = false;
            time = 0f;
            weight = 0f;
            m_FadeSpeed = 0f;
        }

        internal void Advance(float dt)
        {
            if (m_FadeSpeed > 0f)
            {
                weight = Mathf.MoveTowards(weight, m_FadeTarget, m_FadeSpeed * dt);
                if (weight == m_FadeTarget) m_FadeSpeed = 0f;
                if (weight <= 0f && m_FadeTarget <= 0f) { Halt(); return; }
            }
            time += dt * speed;
            // Once (Clamp) stops at the end and rewinds; Loop, PingPong and ClampForever play on.
            if (EffectiveWrap() == WrapMode.Once && (speed >= 0f ? time >= length : time <= 0f)) Halt();
        }
    }

    public sealed partial class Animation : Behaviour, IEnumerable, IMediaTicked
    {
        [SerializeField] AnimationClip m_Animation;
        [SerializeField] AnimationClip[] m_Animations = new AnimationClip[0];
        [SerializeField] WrapMode m_WrapMode;
        [SerializeField] bool m_PlayAutomatically = true;

        List<AnimationState> m_States;

        // The default clip, played by Play() and, with playAutomatically, on enable.
        public WrapMode wrapMode { get { return m_WrapMode; } set { m_WrapMode = value; } }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in States) if (s.enabled) return true;
                return false;
            }
        }

        public AnimationState this[string name] { get { return Find(name); } }

        List<AnimationState> States
        {
            get
            {
                if (m_States != null) return m_States;
                m_States = new List<AnimationState>();
                foreach (AnimationClip c in m_Animations)
                {
                    if (c != null && Find(c.name) == null) m_States.Add(new AnimationState(this, c, c.name));
                }
                if (m_Animation != null && Find(m_Animation.name) == null) m_States.Add(new AnimationState(this, m_Animation, m_Animation.name));
                return m_States;
            }
        }

        AnimationState Find(string name)
        {
            foreach (AnimationState s in States) if (s.name == name) return s;
            return null;
        }

        public IEnumerator GetEnumerator() { return States.ToArray().GetEnumerator(); }

        public bool Play() { return m_Animation != null && Play(m_Animation.name, PlayMode.StopSameLayer); }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        // Stops the other states (of the same layer, or all) and plays this one; a state already playing goes on.
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = Find(animation);
            if (target == null)
            {
                Debug.LogWarning("The AnimationClip '" + animation + "' used by the Animation component '" + name + "' must be marked as Legacy / is not found.");
                return false;
            }
            if (!isActiveAndEnabled) return false;
            foreach (AnimationState s in States)
            {
                if (s != target && (mode == PlayMode.StopAll || s.layer == target.layer)) s.Halt();
            }
            target.Start(1f, 0f);
            return true;
        }

        public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }

        // Fades this state in and the others of its layer (or all) out over fadeLength seconds.
        public void CrossFade(string animation, float fadeLength, PlayMode mode)
        {
            AnimationState target = Find(animation);
            if (target == null || !isActiveAndEnabled) return;
            foreach (AnimationState s in States)
            {
                if (s == target || !s.enabled || (mode != PlayMode.StopAll && s.layer != target.layer)) continue;
                if (fadeLength <= 0f) { s.Halt(); continue; }
                s.m_FadeTarget = 0f;
                s.m_FadeSpeed = 1f / fadeLength;
            }
            target.Start(target.enabled ? target.weight : 0f, fadeLength);
        }

        public void Stop()
        {
            foreach (AnimationState s in States) s.Halt();
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = Find(name);
            return s != null && s.enabled;
        }

        // ---- engine side ----

        internal override void EngineEnable()
        {
            MediaTicker.Add(this);
            if (m_PlayAutomatically && m_Animation != null && !isPlaying) Play();
        }

        internal override void EngineDisable() { MediaTicker.Remove(this); }

        void IMediaTicked.Tick()
        {
            float dt = Time.deltaTime;
            foreach (AnimationState s in States.ToArray())
            {
                if (s.enabled) s.Advance(dt);
            }
        }
    }

    // ---- Animator ----

    public partial class RuntimeAnimatorController : Object
    {
        [SerializeField] AnimationClip[] m_AnimationClips = new AnimationClip[0];

        public RuntimeAnimatorController() { }

        // The controller's states, one per clip, named after the clips; the first is the default state.
        public AnimationClip[] animationClips { get { return (AnimationClip[])m_AnimationClips.Clone(); } }
    }

    public partial struct AnimatorStateInfo
    {
        internal float m_Length;
        internal bool m_Loop;

        public float length { get { return m_Length; } }
        public bool loop { get { return m_Loop; } }
    }

    public partial class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;

        AnimationClip m_State;

        /// <summary>
        /// In this stub speed is only stored and changes nothing, unlike Unity, where it scales the
        /// Animator's playback.
        /// </summary>
        public float speed { get; set; } = 1f;

        // Layer 0's current state; a default (zero) info without a controller.
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // In this stub layerIndex is ignored, unlike Unity, where it picks the layer. The
            // state is taken from the controller on the first call and then never moves on from
            // the first clip, since no transitions run here. If there is no controller or it has
            // no clips, the state stays null, so every call tries again and returns a zero info.
            if (m_State == null) EnterDefault();
            AnimatorStateInfo info = new AnimatorStateInfo();
            if (m_State == null) return info;
            info.m_Length = m_State.length;
            info.m_Loop = m_State.isLooping;
            return info;
        }

        void EnterDefault()
        {
            AnimationClip[] clips = m_Controller != null ? m_Controller.animationClips : new AnimationClip[0];
            m_State = clips.Length > 0 ? clips[0] : null;
        }
    }
}
