// Stand-in for ToLua's small LuaInterface types: the C# callback delegate, the marker attributes
// the generated code and the game carry, the Lua error exception and the GC option names.
using System;

namespace LuaInterface
{
    /// <summary>A C# function callable from Lua: reads its arguments from the stack of L and
    /// returns how many results it pushed.</summary>
    public delegate int LuaCSFunction(IntPtr L);

    /// <summary>Marks a static method handed to native code as a callback (AOT hint only).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    /// <summary>Tells the wrapper generator to leave a member out of Lua.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NoToLuaAttribute : Attribute { }

    /// <summary>Tells the wrapper generator that byte[] values of a member travel as Lua strings.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LuaByteBufferAttribute : Attribute { }

    /// <summary>An error raised by Lua code, or by a wrapper's argument check.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message) : base(message) { }
    }

    /// <summary>Options of lua_gc (same numbers as Lua 5.4's LUA_GC* constants).</summary>
    public enum LuaGCOptions
    {
        LUA_GCCOLLECT = 2,
    }

    /// <summary>Lua value types, as lua_type returns them.</summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }
}
