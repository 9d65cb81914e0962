// Stand-in for ToLua's LuaTable: a referenced Lua table read from C# (indexers run the table's
// metamethods, protected; ToArray does not).
using System;

namespace LuaInterface
{
    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state) { }

        public object this[string key]
        {
            get => Get(key);
        }

        public object this[int index]
        {
            get => Get(index);
        }

        object Get(object key)
        {
            IntPtr L = luaState.L;
            luaState.PushTableGet(reference, key);
            object o = ToLua.ToVarObject(L, -1);
            LuaDLL.lua_pop(L, 1);
            return o;
        }

        /// <summary>The function at key (through metatables, e.g. a class table), or null.</summary>
        public LuaFunction GetLuaFunction(string key)
        {
            IntPtr L = luaState.L;
            luaState.PushTableGet(reference, key);
            LuaFunction f = ToLua.ToLuaFunction(L, -1);
            LuaDLL.lua_pop(L, 1);
            if (f != null) f.name = name + "." + key;
            return f;
        }

        /// <summary>t[1..#t] as C# values.</summary>
        public object[] ToArray()
        {
            IntPtr L = luaState.L;
            PushSelf(L);
            int n = LuaDLL.lua_rawlen(L, -1);
            object[] r = new object[n];
            for (int i = 0; i < n; i++)
            {
                LuaDLL.lua_rawgeti(L, -1, i + 1);
                r[i] = ToLua.ToVarObject(L, -1);
                LuaDLL.lua_pop(L, 1);
            }
            LuaDLL.lua_pop(L, 1);
            return r;
        }

        public override string ToString() => "table:" + name;
    }
}
