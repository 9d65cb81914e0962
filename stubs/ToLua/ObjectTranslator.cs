// Stand-in for ToLua's ObjectTranslator: C# objects handed to Lua become full userdata holding an id;
// the translator maps id -> object and object -> id (one userdata per live object, kept in a weak
// registry table so the same object always arrives in Lua as the same value), and frees the id when
// Lua collects the userdata (__gc).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    public class ObjectTranslator
    {
        /// <summary>First 4 bytes of every userdata this translator makes (other userdata, e.g. io
        /// file handles, never match).</summary>
        internal const int Magic = 0x4C55414F;

        /// <summary>Boxed values (enums, structs) are the same object when Equals; everything else
        /// only when it is the same reference.</summary>
        sealed class Identity : IEqualityComparer<object>
        {
            public new bool Equals(object a, object b) => a is ValueType ? a.Equals(b) : ReferenceEquals(a, b);
            public int GetHashCode(object o) => o is ValueType ? o.GetHashCode() : RuntimeHelpers.GetHashCode(o);
        }

        readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(new Identity());
        int nextId;

        /// <summary>Pushes obj as userdata with the metatable stored at registry ref metaRef.</summary>
        internal void Push(Lua lua, object obj, int uboxRef, int metaRef)
        {
            lua.CheckStack(4);
            if (ids.TryGetValue(obj, out int id))
            {
                lua.RawGetInteger(LuaRegistry.Index, uboxRef);
                if (lua.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(2);
            }
            // a fresh id even for a known object: the old userdata may still await its __gc
            id = ++nextId;
            objects[id] = obj;
            ids[obj] = id;
            IntPtr p = lua.NewUserData(8);
            Marshal.WriteInt32(p, Magic);
            Marshal.WriteInt32(p, 4, id);
            lua.RawGetInteger(LuaRegistry.Index, metaRef);
            lua.SetMetaTable(-2);
            lua.RawGetInteger(LuaRegistry.Index, uboxRef);
            lua.PushCopy(-2);
            lua.RawSetInteger(-2, id);
            lua.Pop(1);
        }

        /// <summary>The id inside the userdata at idx, or 0 if it is not one of ours.</summary>
        internal static int GetId(Lua lua, int idx)
        {
            if (lua.Type(idx) != LuaType.UserData) return 0;
            IntPtr p = lua.ToUserData(idx);
            if (p == IntPtr.Zero || Marshal.ReadInt32(p) != Magic) return 0;
            return Marshal.ReadInt32(p, 4);
        }

        internal bool TryGet(int id, out object obj) => objects.TryGetValue(id, out obj);

        internal void Remove(int id)
        {
            if (!objects.TryGetValue(id, out object obj)) return;
            objects.Remove(id);
            if (ids.TryGetValue(obj, out int cur) && cur == id) ids.Remove(obj);
        }
    }
}
