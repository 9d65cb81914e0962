// Stand-in for ToLua's ToLua class: moves C# values onto the Lua stack and back. Numbers, booleans
// and strings are Lua values; Vector2/3/4, Quaternion, Color and Rect are plain Lua tables
// ({x=,y=,z=}, {r=,g=,b=,a=}, {x=,y=,width=,height=}); Lua functions and tables become LuaFunction /
// LuaTable; every other object is a userdata of the ObjectTranslator whose metatable is its
// registered class (or the nearest registered base class). A destroyed UnityEngine object is pushed
// and read as nil / null, as the engine's == reports it.
using System;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        // ------------------------------------------------------------------ push

        public static void Push(IntPtr L, bool b) => LuaDLL.lua_pushboolean(L, b);
        public static void Push(IntPtr L, int n) => LuaDLL.lua_pushinteger(L, n);
        public static void Push(IntPtr L, float n) => LuaDLL.lua_pushnumber(L, n);
        public static void Push(IntPtr L, string s) => LuaDLL.lua_pushstring(L, s);

        public static void Push(IntPtr L, Vector2 v) => PushFields(L, "x", v.x, "y", v.y);
        public static void Push(IntPtr L, Vector3 v) => PushFields(L, "x", v.x, "y", v.y, "z", v.z);
        public static void Push(IntPtr L, Vector4 v) => PushFields(L, "x", v.x, "y", v.y, "z", v.z, "w", v.w);
        public static void Push(IntPtr L, Quaternion q) => PushFields(L, "x", q.x, "y", q.y, "z", q.z, "w", q.w);
        public static void Push(IntPtr L, Color c) => PushFields(L, "r", c.r, "g", c.g, "b", c.b, "a", c.a);
        public static void Push(IntPtr L, Rect r) => PushFields(L, "x", r.x, "y", r.y, "width", r.width, "height", r.height);

        /// <summary>A registered enum type goes as userdata of its enum table; any other as its
        /// number.</summary>
        public static void Push(IntPtr L, Enum e)
        {
            if (e == null) { LuaDLL.lua_pushnil(L); return; }
            LuaState state = LuaState.Get(L);
            int mt = state.MetatableOf(e.GetType());
            if (mt == 0) LuaDLL.lua_pushinteger(L, Convert.ToInt64(e));
            else state.translator.Push(LuaDLL.Of(L), e, state.uboxRef, mt);
        }

        public static void Push(IntPtr L, LuaBaseRef r)
        {
            if (r == null) LuaDLL.lua_pushnil(L);
            else r.PushSelf(L);
        }

        public static void Push(IntPtr L, Delegate d) => PushUserData(L, d);
        public static void Push(IntPtr L, Array a) => PushUserData(L, a);
        public static void Push(IntPtr L, UnityEngine.Object o) => PushUserData(L, o);

        /// <summary>Pushes any value by its runtime type.</summary>
        public static void Push(IntPtr L, object o)
        {
            switch (o)
            {
                case null: LuaDLL.lua_pushnil(L); return;
                case bool b: LuaDLL.lua_pushboolean(L, b); return;
                case string s: LuaDLL.lua_pushstring(L, s); return;
                case int i: LuaDLL.lua_pushinteger(L, i); return;
                case long l: LuaDLL.lua_pushinteger(L, l); return;
                case float f: LuaDLL.lua_pushnumber(L, f); return;
                case double d: LuaDLL.lua_pushnumber(L, d); return;
                case byte b8: LuaDLL.lua_pushinteger(L, b8); return;
                case sbyte sb: LuaDLL.lua_pushinteger(L, sb); return;
                case short sh: LuaDLL.lua_pushinteger(L, sh); return;
                case ushort us: LuaDLL.lua_pushinteger(L, us); return;
                case uint ui: LuaDLL.lua_pushinteger(L, ui); return;
                case ulong ul: LuaDLL.lua_pushinteger(L, (long)ul); return;
                case decimal m: LuaDLL.lua_pushnumber(L, (double)m); return;
                case char c: LuaDLL.lua_pushinteger(L, c); return;
                case Enum e: Push(L, e); return;
                case LuaBaseRef r: r.PushSelf(L); return;
                case Vector2 v2: Push(L, v2); return;
                case Vector3 v3: Push(L, v3); return;
                case Vector4 v4: Push(L, v4); return;
                case Quaternion q: Push(L, q); return;
                case Color col: Push(L, col); return;
                case Rect rc: Push(L, rc); return;
                default: PushUserData(L, o); return;
            }
        }

        /// <summary>Pushes o as userdata (nil for null or a destroyed engine object).</summary>
        public static void PushObject(IntPtr L, object o) => PushUserData(L, o);

        public static void PushSealed<T>(IntPtr L, T o) => Push(L, (object)o);

        public static void PushValue<T>(IntPtr L, T o) where T : struct => Push(L, (object)o);

        /// <summary>Pushes through StackTraits&lt;T&gt; (delegate types use DelegateFactory's pushers).</summary>
        public static void PushGeneric<T>(IntPtr L, T o) => StackTraits<T>.Push(L, o);

        /// <summary>Bytes go to Lua as a Lua string.</summary>
        public static void PushByteBuffer(IntPtr L, byte[] b) => LuaDLL.lua_pushbytes(L, b);

        static void PushUserData(IntPtr L, object o)
        {
            if (o == null || IsDestroyed(o)) { LuaDLL.lua_pushnil(L); return; }
            LuaState state = LuaState.Get(L);
            int mt = state.MetatableOf(o.GetType());
            if (mt == 0) { LuaDLL.lua_pushinteger(L, Convert.ToInt64(o)); return; }
            state.translator.Push(LuaDLL.Of(L), o, state.uboxRef, mt);
        }

        static void PushFields(IntPtr L, params object[] kv)
        {
            var lua = LuaDLL.Of(L);
            lua.CheckStack(3);
            // The table is created with no metatable, so Lua code gets plain fields and no vector
            // methods or operators. In tolua#, these values are built by its Lua-side classes
            // (Vector3, Quaternion, Color and the others) and carry those classes' metatables.
            lua.CreateTable(0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                LuaDLL.lua_pushnumber(L, (float)kv[i + 1]);
                LuaDLL.lua_rawsetfield(L, -2, (string)kv[i]);
            }
        }

        internal static bool IsDestroyed(object o) => o is UnityEngine.Object uo && uo == null;

        // ------------------------------------------------------------------ read

        /// <summary>Any Lua value as a C# object: nil → null, number → double, string, bool,
        /// table → LuaTable, function → LuaFunction, userdata → its object.</summary>
        public static object ToVarObject(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TBOOLEAN: return LuaDLL.lua_toboolean(L, pos);
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tonumber(L, pos);
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tostring(L, pos);
                case LuaTypes.LUA_TTABLE: return ToLuaTable(L, pos);
                case LuaTypes.LUA_TFUNCTION: return ToLuaFunction(L, pos);
                case LuaTypes.LUA_TUSERDATA: return ToUserData(L, pos);
                case LuaTypes.LUA_TLIGHTUSERDATA: return LuaDLL.Of(L).ToUserData(pos);
                default: return null;
            }
        }

        /// <summary>The object at pos (see ToVarObject).</summary>
        public static object ToObject(IntPtr L, int pos) => ToVarObject(L, pos);

        static object ToUserData(IntPtr L, int pos)
        {
            int id = ObjectTranslator.GetId(LuaDLL.Of(L), pos);
            if (id == 0 || !LuaState.Get(L).translator.TryGet(id, out object o)) return null;
            return IsDestroyed(o) ? null : o;
        }

        public static string ToString(IntPtr L, int pos) => LuaDLL.lua_tostring(L, pos);

        public static LuaFunction ToLuaFunction(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TFUNCTION) return null;
            return new LuaFunction(Ref(L, pos), LuaState.Get(L));
        }

        public static LuaTable ToLuaTable(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TTABLE) return null;
            return new LuaTable(Ref(L, pos), LuaState.Get(L));
        }

        static int Ref(IntPtr L, int pos)
        {
            var lua = LuaDLL.Of(L);
            LuaState.Get(L).Collect();
            lua.PushCopy(pos);
            return lua.Ref(KeraLua.LuaRegistry.Index);
        }

        public static string[] ToStringArray(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TTABLE:
                    var lua = LuaDLL.Of(L);
                    pos = lua.AbsIndex(pos);
                    int n = lua.RawLen(pos);
                    string[] r = new string[n];
                    for (int i = 0; i < n; i++)
                    {
                        lua.RawGetInteger(pos, i + 1);
                        r[i] = LuaDLL.lua_tostring(L, -1);
                        lua.Pop(1);
                    }
                    return r;
                case LuaTypes.LUA_TUSERDATA:
                    return ToObject(L, pos) as string[];
                default:
                    return null;
            }
        }

        public static Vector2 ToVector2(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Vector2 v) return v;
            return new Vector2(Field(L, pos, "x"), Field(L, pos, "y"));
        }

        public static Vector3 ToVector3(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Vector3 v) return v;
            return new Vector3(Field(L, pos, "x"), Field(L, pos, "y"), Field(L, pos, "z"));
        }

        public static Vector4 ToVector4(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Vector4 v) return v;
            return new Vector4(Field(L, pos, "x"), Field(L, pos, "y"), Field(L, pos, "z"), Field(L, pos, "w"));
        }

        public static Quaternion ToQuaternion(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Quaternion v) return v;
            return new Quaternion(Field(L, pos, "x"), Field(L, pos, "y"), Field(L, pos, "z"), Field(L, pos, "w"));
        }

        public static Color ToColor(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Color v) return v;
            return new Color(Field(L, pos, "r"), Field(L, pos, "g"), Field(L, pos, "b"), Field(L, pos, "a", 1f));
        }

        public static Rect ToRect(IntPtr L, int pos)
        {
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA && ToObject(L, pos) is Rect v) return v;
            return new Rect(Field(L, pos, "x"), Field(L, pos, "y"), Field(L, pos, "width"), Field(L, pos, "height"));
        }

        static float Field(IntPtr L, int pos, string name, float def = 0f)
        {
            if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TTABLE) return def;
            LuaDLL.lua_rawgetfield(L, pos, name);
            float f = LuaDLL.lua_type(L, -1) == LuaTypes.LUA_TNUMBER ? (float)LuaDLL.lua_tonumber(L, -1) : def;
            LuaDLL.lua_pop(L, 1);
            return f;
        }

        /// <summary>The value at pos converted to t (null / default when it does not fit).</summary>
        public static object ToType(IntPtr L, int pos, Type t)
        {
            if (t == typeof(object)) return ToVarObject(L, pos);
            if (t == typeof(string)) return ToString(L, pos);
            if (t == typeof(Vector2)) return ToVector2(L, pos);
            if (t == typeof(Vector3)) return ToVector3(L, pos);
            if (t == typeof(Vector4)) return ToVector4(L, pos);
            if (t == typeof(Quaternion)) return ToQuaternion(L, pos);
            if (t == typeof(Color)) return ToColor(L, pos);
            if (t == typeof(Rect)) return ToRect(L, pos);
            if (t == typeof(byte[]) && LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TSTRING) return LuaDLL.lua_tobytes(L, pos);
            if (t.IsArray && LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TTABLE) return ToArray(L, pos, t.GetElementType());
            return ConvertTo(ToVarObject(L, pos), t);
        }

        static Array ToArray(IntPtr L, int pos, Type elem)
        {
            var lua = LuaDLL.Of(L);
            pos = lua.AbsIndex(pos);
            int n = lua.RawLen(pos);
            Array a = Array.CreateInstance(elem, n);
            for (int i = 0; i < n; i++)
            {
                lua.RawGetInteger(pos, i + 1);
                a.SetValue(ToType(L, -1, elem), i);
                lua.Pop(1);
            }
            return a;
        }

        /// <summary>Converts a value read from Lua (double, bool, string, object...) to t.</summary>
        public static object ConvertTo(object o, Type t)
        {
            if (o == null) return t.IsValueType && Nullable.GetUnderlyingType(t) == null ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(o)) return o;
            Type u = Nullable.GetUnderlyingType(t) ?? t;
            if (u.IsEnum && o is double d) return Enum.ToObject(u, (long)d);
            if (o is IConvertible && (u.IsPrimitive || u == typeof(decimal) || u == typeof(string)))
                return Convert.ChangeType(o, u, System.Globalization.CultureInfo.InvariantCulture);
            throw new LuaException(string.Format("cannot convert {0} to {1}", o.GetType().Name, t.Name));
        }

        // ------------------------------------------------------------------ checks (throw LuaException)

        static LuaException ArgError(IntPtr L, int pos, string expected)
        {
            string got = LuaDLL.luaL_typename(L, pos);
            if (LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TUSERDATA)
            {
                object o = ToObject(L, pos);
                if (o != null) got = o.GetType().Name;
            }
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, got));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count) throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static string CheckString(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL: return null;
                case LuaTypes.LUA_TSTRING:
                case LuaTypes.LUA_TNUMBER: return LuaDLL.lua_tostring(L, pos);
                default: throw ArgError(L, pos, "string");
            }
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            LuaTypes t = LuaDLL.lua_type(L, pos);
            if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE) return null;
            if (t != LuaTypes.LUA_TFUNCTION) throw ArgError(L, pos, "function");
            return ToLuaFunction(L, pos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int pos)
        {
            LuaTypes t = LuaDLL.lua_type(L, pos);
            if (t == LuaTypes.LUA_TNIL || t == LuaTypes.LUA_TNONE) return null;
            if (t != LuaTypes.LUA_TTABLE) throw ArgError(L, pos, "table");
            return ToLuaTable(L, pos);
        }

        /// <summary>The object at pos when it is a t (nil gives null; a number gives an enum t).</summary>
        public static object CheckObject(IntPtr L, int pos, Type t)
        {
            LuaTypes lt = LuaDLL.lua_type(L, pos);
            if (lt == LuaTypes.LUA_TNIL || lt == LuaTypes.LUA_TNONE)
            {
                if (t.IsValueType && Nullable.GetUnderlyingType(t) == null) throw ArgError(L, pos, t.Name);
                return null;
            }
            if (lt == LuaTypes.LUA_TUSERDATA)
            {
                if (ObjectTranslator.GetId(LuaDLL.Of(L), pos) == 0) throw ArgError(L, pos, t.Name);
                object o = ToObject(L, pos);
                if (o == null && !t.IsValueType) return null; // destroyed engine object
                if (t.IsInstanceOfType(o)) return o;
            }
            else if (lt == LuaTypes.LUA_TNUMBER && t.IsEnum)
                return Enum.ToObject(t, (long)LuaDLL.lua_tonumber(L, pos));
            throw ArgError(L, pos, t.Name);
        }

        public static T CheckObject<T>(IntPtr L, int pos)
        {
            object o = CheckObject(L, pos, typeof(T));
            return o == null ? default(T) : (T)o;
        }

        /// <summary>A Lua function becomes a T through DelegateFactory (DelegateTraits); a delegate
        /// userdata of type T is returned as is; nil gives null.</summary>
        public static T CheckDelegate<T>(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE:
                    return default(T);
                case LuaTypes.LUA_TFUNCTION:
                    return DelegateTraits<T>.Create(ToLuaFunction(L, pos));
                case LuaTypes.LUA_TUSERDATA:
                    if (ToObject(L, pos) is T d) return d;
                    break;
            }
            throw ArgError(L, pos, typeof(T).Name);
        }

        /// <summary>Bytes from a Lua string (or a byte[] userdata); nil gives null.</summary>
        public static byte[] CheckByteBuffer(IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TNONE: return null;
                case LuaTypes.LUA_TSTRING: return LuaDLL.lua_tobytes(L, pos);
                case LuaTypes.LUA_TUSERDATA:
                    if (ToObject(L, pos) is byte[] b) return b;
                    break;
            }
            throw ArgError(L, pos, "string");
        }

        /// <summary>__tostring for registered classes: the object's ToString().</summary>
        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            try
            {
                object o = ToObject(L, 1);
                LuaDLL.lua_pushstring(L, o == null ? "null" : o.ToString());
                return 1;
            }
            catch (Exception e)
            {
                return LuaDLL.toluaL_exception(L, e);
            }
        }
    }
}
