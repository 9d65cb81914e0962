// Stand-in for UnityEngine.MonoBehaviour: script messages found by reflection (Awake, OnEnable, Start, Update,
// LateUpdate, OnDisable, OnDestroy, OnApplicationQuit, SendMessage targets), coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        // Every MonoBehaviour attached to a GameObject, in creation order; destroyed ones are pruned by the loop.
        internal static readonly List<MonoBehaviour> s_All = new List<MonoBehaviour>();

        internal bool m_Started;

        public MonoBehaviour() { }

        public static void print(object message) { Debug.Log(message); }

        // ---- messages ----

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // The parameterless method called 'name' on this script's class or its bases (any visibility), or null.
        internal static MethodInfo FindMessage(Type type, string name)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Messages.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Messages[type] = byName;
            }
            MethodInfo found;
            if (byName.TryGetValue(name, out found)) return found;
            found = FindMethod(type, name, false, null);
            byName[name] = found;
            return found;
        }

        // Without a value: the parameterless method. With a value (SendMessage): a one-parameter method that
        // accepts it, else the parameterless one.
        static MethodInfo FindMethod(Type type, string name, bool withValue, object value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            MethodInfo noArg = null, oneArg = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { if (noArg == null) noArg = m; }
                    else if (ps.Length == 1 && oneArg == null && withValue && Accepts(ps[0].ParameterType, value)) oneArg = m;
                }
            }
            return withValue ? oneArg ?? noArg : noArg;
        }

        static bool Accepts(Type parameterType, object value)
        {
            if (value == null) return !parameterType.IsValueType || Nullable.GetUnderlyingType(parameterType) != null;
            return parameterType.IsInstanceOfType(value);
        }

        // Calls a parameterless lifecycle message; exceptions are logged as the engine does.
        internal void CallMessage(string message)
        {
            MethodInfo m = FindMessage(GetType(), message);
            if (m == null) return;
            Call(m, null);
        }

        internal bool HasMessage(string message) { return FindMessage(GetType(), message) != null; }

        object Call(MethodInfo m, object[] args)
        {
            try
            {
                object result = m.Invoke(this, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && !m_Destroyed) StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, this);
            }
            return null;
        }

        // SendMessage target: a method taking the value (or nothing). Returns whether a receiver existed.
        internal bool InvokeMessage(string methodName, object value)
        {
            MethodInfo m = value == null ? FindMessage(GetType(), methodName) : null;
            if (m == null) m = FindMethod(GetType(), methodName, true, value);
            if (m == null) return false;
            Call(m, m.GetParameters().Length == 1 ? new object[] { value } : null);
            return true;
        }

        internal override void OnAttached() { s_All.Add(this); }

        internal override void EngineAwake()
        {
            CallMessage("Awake");
            if (!m_Destroyed) PlayerLoop.QueueStart(this);
        }

        internal override void EngineEnable() { CallMessage("OnEnable"); }
        internal override void EngineDisable() { CallMessage("OnDisable"); }
        internal override void EngineObjectInactive() { StopAllCoroutines(); }

        internal override void EngineDestroy()
        {
            StopAllCoroutines();
            CancelInvoke();
            CallMessage("OnDestroy");
        }

        // Start runs once, before the first Update, when the script is enabled on an active object.
        internal void RunStart()
        {
            m_Started = true;
            CallMessage("Start");
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(this, routine);
            PlayerLoop.AddCoroutine(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in PlayerLoop.s_Coroutines.ToArray())
            {
                if (co.m_Owner == this) co.Stop();
            }
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f && repeatRate != 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F");
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { PlayerLoop.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvoke(this, methodName); }
    }
}
