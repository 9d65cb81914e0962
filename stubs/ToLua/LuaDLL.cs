// Stand-in for ToLua's LuaDLL: the lua_*/luaL_*/tolua_* calls the generated wrappers make, mapped
// onto KeraLua (real Lua 5.4). Nothing here longjmps out of a C# frame: argument checks throw
// LuaException, and luaL_throw / toluaL_exception hand the error back to the Lua-side wrapper that
// every registered C# function is called through (see LuaState), which raises it in Lua.
using System;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public const int LUA_MULTRET = -1;

        [ThreadStatic] static IntPtr lastPtr;
        [ThreadStatic] static Lua lastLua;

        /// <summary>The KeraLua view of a state or coroutine pointer (cached for the last one).</summary>
        internal static Lua Of(IntPtr L)
        {
            if (L == lastPtr && lastLua != null) return lastLua;
            Lua lua = Lua.FromIntPtr(L);
            if (lua == null) throw new LuaException("lua state is closed");
            lastPtr = L;
            lastLua = lua;
            return lua;
        }

        internal static void ForgetCache()
        {
            lastPtr = IntPtr.Zero;
            lastLua = null;
        }

        // ---- stack ----
        public static int lua_gettop(IntPtr L) => Of(L).GetTop();
        public static void lua_settop(IntPtr L, int top) => Of(L).SetTop(top);
        public static void lua_pop(IntPtr L, int n) => Of(L).Pop(n);
        public static bool lua_checkstack(IntPtr L, int n) => Of(L).CheckStack(n);

        // ---- types ----
        public static LuaTypes lua_type(IntPtr L, int idx) => (LuaTypes)(int)Of(L).Type(idx);
        public static string luaL_typename(IntPtr L, int idx) => Of(L).TypeName(idx);

        // ---- reads ----
        public static double lua_tonumber(IntPtr L, int idx) => Of(L).ToNumber(idx);
        public static bool lua_toboolean(IntPtr L, int idx) => Of(L).ToBoolean(idx);

        /// <summary>The string at idx (a number is formatted the way Lua does, without changing the
        /// stack value); null for other types.</summary>
        public static string lua_tostring(IntPtr L, int idx)
        {
            Lua lua = Of(L);
            LuaType t = lua.Type(idx);
            if (t == LuaType.String)
                return Encoding.UTF8.GetString(lua.ToBuffer(idx, false));
            if (t == LuaType.Number)
            {
                lua.PushCopy(idx);
                string s = Encoding.UTF8.GetString(lua.ToBuffer(-1, false));
                lua.Pop(1);
                return s;
            }
            return null;
        }

        public static byte[] lua_tobytes(IntPtr L, int idx)
        {
            Lua lua = Of(L);
            LuaType t = lua.Type(idx);
            if (t == LuaType.String) return lua.ToBuffer(idx, false);
            if (t == LuaType.Number) return Encoding.UTF8.GetBytes(lua_tostring(L, idx));
            return null;
        }

        // ---- pushes ----
        public static void lua_pushnil(IntPtr L) => Of(L).PushNil();
        /// <summary>Integral values (|n| &lt; 2^53) go as Lua integers so they print as "3", not
        /// "3.0", the way the scripts (written for tolua's Lua 5.1 numbers) show them.</summary>
        public static void lua_pushnumber(IntPtr L, double n)
        {
            if (n == Math.Floor(n) && Math.Abs(n) < 9007199254740992.0 && !(n == 0 && double.IsNegative(n)))
                Of(L).PushInteger((long)n);
            else
                Of(L).PushNumber(n);
        }
        public static void lua_pushinteger(IntPtr L, long n) => Of(L).PushInteger(n);
        public static void lua_pushboolean(IntPtr L, bool b) => Of(L).PushBoolean(b);

        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null) Of(L).PushNil();
            else Of(L).PushBuffer(Encoding.UTF8.GetBytes(s));
        }

        public static void lua_pushbytes(IntPtr L, byte[] b)
        {
            if (b == null) Of(L).PushNil();
            else Of(L).PushBuffer(b);
        }

        // ---- tables (raw access never runs metamethods, so never raises) ----
        public static LuaTypes lua_rawgeti(IntPtr L, int idx, long n) => (LuaTypes)(int)Of(L).RawGetInteger(idx, n);
        public static int lua_rawlen(IntPtr L, int idx) => Of(L).RawLen(idx);

        public static LuaTypes lua_rawgetfield(IntPtr L, int idx, string key)
        {
            Lua lua = Of(L);
            idx = lua.AbsIndex(idx);
            lua_pushstring(L, key);
            return (LuaTypes)(int)lua.RawGet(idx);
        }

        public static void lua_rawsetfield(IntPtr L, int idx, string key)
        {
            // value on top
            Lua lua = Of(L);
            idx = lua.AbsIndex(idx);
            lua_pushstring(L, key);
            lua.Insert(-2);
            lua.RawSet(idx);
        }

        // ---- argument checks: throw LuaException, the wrapper's catch turns it into a Lua error ----
        static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", idx, expected, Of(L).TypeName(idx)));
        }

        public static double luaL_checknumber(IntPtr L, int idx)
        {
            Lua lua = Of(L);
            if (lua.Type(idx) == LuaType.Number) return lua.ToNumber(idx);
            double? d = lua.Type(idx) == LuaType.String ? lua.ToNumberX(idx) : null;
            if (d == null) throw ArgError(L, idx, "number");
            return d.Value;
        }

        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            Lua lua = Of(L);
            if (lua.Type(idx) != LuaType.Boolean) throw ArgError(L, idx, "boolean");
            return lua.ToBoolean(idx);
        }

        public static string luaL_checkstring(IntPtr L, int idx)
        {
            LuaType t = Of(L).Type(idx);
            if (t != LuaType.String && t != LuaType.Number) throw ArgError(L, idx, "string");
            return lua_tostring(L, idx);
        }

        // ---- errors ----
        /// <summary>Raises msg as a Lua error: pushes it with the error marker and returns the count
        /// the C# function must return; the Lua-side wrapper then calls error().</summary>
        public static int luaL_throw(IntPtr L, string msg)
        {
            Lua lua = Of(L);
            lua.CheckStack(2);
            lua_pushstring(L, msg ?? "error");
            lua.PushLightUserData(LuaState.ErrorMarker);
            return 2;
        }

        /// <summary>Turns a C# exception caught in a wrapper into a Lua error (see luaL_throw).</summary>
        public static int toluaL_exception(IntPtr L, Exception e)
        {
            if (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string msg = e is LuaException ? e.Message : e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
            return luaL_throw(L, msg);
        }

        /// <summary>As above; when the receiver o is null (a nil or destroyed object) msg is raised
        /// instead of the exception.</summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            if (o == null && !(e is LuaException)) return luaL_throw(L, msg);
            return toluaL_exception(L, e);
        }
    }
}
