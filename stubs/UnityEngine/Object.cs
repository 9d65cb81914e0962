// Stand-in for UnityEngine.Object: identity, name, the engine's null semantics for destroyed objects,
// Instantiate (hierarchy clone with references remapped), Destroy/DestroyImmediate, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
    public partial class Object
    {
        static int s_NextInstanceID;

        int m_InstanceID;
        string m_Name = string.Empty;
        // Set once the object is destroyed: from then on it compares equal to null.
        internal bool m_Destroyed;
        // Set by DontDestroyOnLoad on a root GameObject; the scene loader keeps such roots.
        internal bool m_DontDestroyOnLoad;

        public Object()
        {
            m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        public HideFlags hideFlags { get; set; }

        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value ?? string.Empty; }

        public int GetInstanceID() { return m_InstanceID; }

        public override int GetHashCode() { return m_InstanceID; }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (o == null && other != null && !(other is Object)) return false;
            return this == o;
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        // ---- Destroy ----

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            PlayerLoop.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
        {
            // The allowDestroyingAssets argument is ignored here, whereas Unity refuses to destroy
            // an asset unless that argument is true.
            if (IsNull(obj)) return;
            obj.DestroyNow();
        }

        public static void DestroyObject(Object obj) { Destroy(obj); }

        // Hook: the actual teardown. GameObject and Component override it; assets may too.
        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) { target.m_DontDestroyOnLoad = true; return; }
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_DontDestroyOnLoad = true;
        }

        // ---- Find ----

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> result = new List<Object>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) { result.Add(go); continue; }
                foreach (Component c in go.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            Object[] all = FindObjectsOfType(typeof(T));
            T[] result = new T[all.Length];
            for (int i = 0; i < all.Length; i++) result[i] = (T)all[i];
            return result;
        }

        // ---- Instantiate ----

        public static Object Instantiate(Object original) { return CloneAndPlace(original, null, true, false, Vector3.zero, Quaternion.identity); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        // Hook for non-scene objects (assets): a shallow copy with a fresh identity. Assets may override.
        internal virtual Object CloneObject()
        {
            // The copy is shallow, so any reference held in a field is shared with the original,
            // whereas Unity's Instantiate of an asset copies its serialized data and gives the
            // clone its own nested serializable objects.
            Object copy = (Object)MemberwiseClone();
            copy.m_InstanceID = Interlocked.Increment(ref s_NextInstanceID);
            copy.m_Destroyed = false;
            copy.m_DontDestroyOnLoad = false;
            return copy;
        }

        static Object CloneAndPlace(Object original, Transform parent, bool worldStays, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject;
            if (source == null && original is Component) source = ((Component)original).gameObject;
            if (source == null)
            {
                Object copy = original.CloneObject();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneHierarchy(source, map);
            clone.m_Name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                Component from = pair.Key as Component;
                if (from != null) CopySerializedFields(from, (Component)pair.Value, map);
            }

            // Built inactive; place it, then activate so Awake/OnEnable see the final state.
            Transform src = source.transform, dst = clone.transform;
            if (parent != null)
            {
                if (worldStays)
                {
                    dst.SetParentRaw(parent);
                    dst.position = src.position;
                    dst.rotation = src.rotation;
                    dst.SetWorldScale(src.lossyScale);
                }
                else
                {
                    dst.SetParentRaw(parent);
                }
            }
            else
            {
                dst.localPosition = src.position;
                dst.localRotation = src.rotation;
                dst.localScale = src.lossyScale;
            }
            if (setPose)
            {
                dst.position = position;
                dst.rotation = rotation;
            }
            clone.SetActiveInternal(source.activeSelf);
            return map[original];
        }

        static GameObject CloneHierarchy(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name);
            clone.m_ActiveSelf = false;
            clone.layer = source.layer;
            clone.tag = source.tag;
            map[source] = clone;
            Transform st = source.transform, ct = clone.transform;
            ct.CopyLocal(st);
            map[st] = ct;
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = clone.AttachNew(c.GetType());
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneHierarchy(st.GetChild(i).gameObject, map);
                child.m_ActiveSelf = st.GetChild(i).gameObject.activeSelf;
                child.transform.SetParentRaw(ct);
                child.transform.CopyLocal(st.GetChild(i));
            }
            return clone;
        }

        // ---- field copy as the engine's serializer does: public or [SerializeField] fields of serializable types ----

        static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] GetSerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (s_FieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            s_FieldCache[type] = fields;
            return fields;
        }

        static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsByRef) return false;
            // Here an array of arrays, or a list of lists through the next line, passes this
            // check, whereas Unity's serializer does not serialize such nested collections.
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializableType(t.GetGenericArguments()[0]);
            // Here any struct counts as serializable, whereas Unity serializes a custom struct
            // only when it is marked [Serializable].
            if (t.IsValueType) return true;
            if (t.IsAbstract || t.IsInterface || t == typeof(object)) return false;
            if ((t.Attributes & TypeAttributes.Serializable) == 0) return false;
            return t.Namespace == null || !t.Namespace.StartsWith("System");
        }

        static void CopySerializedFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in GetSerializedFields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map, 0));
            }
            to.OnCloned(from);
        }

        static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            // A null field of a serializable class type stays null in the clone here, whereas
            // Unity's serializer gives it a new instance of that class.
            if (value == null) return null;
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : value;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return value;
            if (depth > 10) return null;
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object item in src) dst.Add(CopyValue(item, et, map, depth + 1));
                return dst;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return value;
            if (!IsSerializableType(t)) return value;
            object copy = t.IsValueType ? value : CreateInstance(t);
            foreach (FieldInfo f in GetSerializedFields(t))
            {
                f.SetValue(copy, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
            }
            return copy;
        }

        static object CreateInstance(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }

    [Flags]
    public enum HideFlags
    {
        /// <summary>
        /// Only one flag is defined here, whereas Unity's HideFlags has several more members.
        /// </summary>
        HideInHierarchy = 1
    }
}
