// Stand-in for UnityEngine.GameObject: components, active state (with Awake/OnEnable/OnDisable propagation),
// layer/tag, scene lookup by name or path, SendMessage, and the registry of live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        // Every live GameObject in creation order (the player loop and the scene loader read it).
        internal static readonly List<GameObject> s_All = new List<GameObject>();

        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        // True while the object is being torn down: it counts as inactive.
        bool m_Dying;
        readonly Transform m_Transform;

        /// <summary>
        /// This is a plain field, so any value is kept, whereas Unity's layer setter only accepts 0
        /// to 31 and logs an error otherwise.
        /// </summary>
        public int layer;
        /// <summary>
        /// This is a plain field, so any string is kept, whereas Unity's tag setter throws for a
        /// tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            SetName(name);
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            s_All.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed) return false;
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Dying) return false;
                }
                return true;
            }
        }

        // ---- registry helpers for the loop and the scene loader ----

        // Live root objects (no parent), in creation order.
        internal static List<GameObject> GetRootObjects()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in s_All)
            {
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null) roots.Add(go);
            }
            return roots;
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) throw new MissingReferenceException("The GameObject has been destroyed but you are still trying to access it.");
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent asking for invalid type " + componentType);
                return null;
            }
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType.IsDefined(typeof(DisallowMultipleComponent), true))
            {
                foreach (Component c in m_Components)
                {
                    if (!c.m_Destroyed && c.GetType() == componentType)
                    {
                        Debug.LogError("Can't add component '" + componentType.Name + "' to " + name + " because such a component is already added to the game object!");
                        return null;
                    }
                }
            }
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (t != null && GetComponent(t) == null) AddComponent(t);
                }
            }
            Component added = AttachNew(componentType);
            if (activeInHierarchy) added.Activate();
            return added;
        }

        // Creates the component and attaches it, without lifecycle messages.
        internal Component AttachNew(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            c.OnAttached();
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_Components)
            {
                if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c)) list.Add(c);
            }
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (c is T) results.Add((T)(object)c);
            }
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            return FindInChildren(this, type, includeInactive);
        }

        static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return null;
            Component c = go.GetComponent(type);
            if (c != null) return c;
            Transform t = go.m_Transform;
            for (int i = 0; i < t.childCount; i++)
            {
                c = FindInChildren(t.GetChild(i).gameObject, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            CollectInChildren(this, type, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c)) list.Add(c);
            }
            Transform t = go.m_Transform;
            for (int i = 0; i < t.childCount; i++) CollectInChildren(t.GetChild(i).gameObject, type, includeInactive, list);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            List<Component> list = new List<Component>();
            CollectInChildren(this, typeof(T), includeInactive, list);
            foreach (Component c in list) results.Add((T)(object)c);
        }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!includeInactive && !go.activeInHierarchy) continue;
                Component c = go.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T), false); }

        // ---- activation ----

        public void SetActive(bool value)
        {
            if (m_Destroyed) throw new MissingReferenceException("The GameObject has been destroyed but you are still trying to access it.");
            if (value == m_ActiveSelf) return;
            SetActiveInternal(value);
        }

        internal void SetActiveInternal(bool value)
        {
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) PropagateActive(now);
        }

        // Called on the root of a subtree whose activeInHierarchy just flipped to 'now'.
        internal void PropagateActive(bool now)
        {
            if (m_Destroyed) return;
            foreach (Component c in m_Components.ToArray())
            {
                if (activeInHierarchy != now) return;
                if (c.m_Destroyed) continue;
                if (now) c.Activate();
                else c.Deactivate(true);
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                if (activeInHierarchy != now) return;
                if (child.m_Parent == m_Transform && child.m_GameObject.m_ActiveSelf) child.m_GameObject.PropagateActive(now);
            }
        }

        // Old engine API: sets activeSelf on this object and every descendant.
        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        // ---- destruction ----

        internal override void DestroyNow()
        {
            if (m_Destroyed || m_Dying) return;
            bool was = activeInHierarchy;
            m_Dying = true;
            if (was) PropagateActive(false);
            TearDown();
        }

        void TearDown()
        {
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is Transform)) c.DestroyComponent();
            }
            foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.TearDown();
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
            if (m_Transform.m_Parent != null) m_Transform.m_Parent.m_Children.Remove(m_Transform);
            s_All.Remove(this);
        }

        // ---- lookup ----

        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string path = rooted ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash);
            string rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (GameObject root in GetRootObjects())
            {
                GameObject found = FindFrom(root.m_Transform, first, rest, !rooted);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindFrom(Transform t, string first, string rest, bool deep)
        {
            if (!t.m_GameObject.activeInHierarchy) return null;
            if (t.m_GameObject.name == first)
            {
                if (rest == null) return t.m_GameObject;
                Transform target = t.Find(rest);
                if (target != null && target.m_GameObject.activeInHierarchy) return target.m_GameObject;
            }
            if (!deep) return null;
            foreach (Transform child in t.m_Children)
            {
                GameObject found = FindFrom(child, first, rest, true);
                if (found != null) return found;
            }
            return null;
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = SendToSelf(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        bool SendToSelf(string methodName, object value)
        {
            bool received = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed) continue;
                received |= mb.InvokeMessage(methodName, value);
            }
            return received;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public partial class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
