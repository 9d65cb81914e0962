// Stand-in for UnityEngine's Component and Behaviour: the link to the GameObject, component lookups,
// the enabled flag and the per-component lifecycle state (awake, enabled) that the GameObject drives.
using System;

namespace UnityEngine
{
    public partial class Component : Object
    {
        internal GameObject m_GameObject;
        // Lifecycle bookkeeping: Awake happened / OnEnable was sent and not yet matched by OnDisable.
        internal bool m_Awoken;
        internal bool m_EnableSent;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.transform : null; } }

        internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }
        internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

        // ---- lifecycle, driven by GameObject ----

        // Whether the component's own switch is on (Behaviour.enabled); plain components are always on.
        internal virtual bool IsSwitchedOn() { return true; }

        // The GameObject became active in the hierarchy (or the component was added to an active one).
        internal void Activate()
        {
            if (!m_Awoken)
            {
                m_Awoken = true;
                EngineAwake();
            }
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
            if (IsSwitchedOn() && !m_EnableSent)
            {
                m_EnableSent = true;
                EngineEnable();
            }
        }

        // The component stops running: its GameObject went inactive (objectGoingInactive) or it was switched off.
        internal void Deactivate(bool objectGoingInactive)
        {
            if (m_EnableSent)
            {
                m_EnableSent = false;
                EngineDisable();
            }
            if (objectGoingInactive) EngineObjectInactive();
        }

        internal void DestroyComponent()
        {
            if (m_Destroyed) return;
            Deactivate(true);
            if (m_Awoken) EngineDestroy();
            m_Destroyed = true;
            if (m_GameObject != null) m_GameObject.m_Components.Remove(this);
        }

        internal override void DestroyNow()
        {
            if (this is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            DestroyComponent();
        }

        // Hooks for engine components (MonoBehaviour sends the script messages through them; other
        // components may react, e.g. a player that starts on enable).
        internal virtual void OnAttached() { }
        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineObjectInactive() { }
        internal virtual void EngineDestroy() { }
        // Called on the clone after Instantiate copied the serialized fields from 'original'.
        internal virtual void OnCloned(Component original) { }
    }

    public partial class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (m_Destroyed || m_GameObject == null || !m_Awoken || !m_GameObject.activeInHierarchy) return;
                if (value) Activate();
                else Deactivate(false);
            }
        }

        public bool isActiveAndEnabled { get { return m_EnableSent && !m_Destroyed; } }

        internal override bool IsSwitchedOn() { return m_Enabled; }
    }
}
