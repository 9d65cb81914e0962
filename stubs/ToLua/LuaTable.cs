// Stand-in for ToLua's LuaTable: a referenced Lua table read and written from C# (indexers run the
// table's metamethods, protected; RawGet/RawSet/Length/ToArray do not).
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    public class LuaTable : LuaBaseRef
    {
        public LuaTable(int reference, LuaState state) : base(reference, state) { }

        public object this[string key]
        {
            get => Get(key);
            set => luaState.TableSet(reference, key, value);
        }

        public object this[int index]
        {
            get => Get(index);
            set => luaState.TableSet(reference, index, value);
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

        /// <summary>The table at key, or null.</summary>
        public LuaTable GetTable(string key)
        {
            IntPtr L = luaState.L;
            luaState.PushTableGet(reference, key);
            LuaTable t = ToLua.ToLuaTable(L, -1);
            LuaDLL.lua_pop(L, 1);
            return t;
        }

        public V RawGet<K, V>(K key)
        {
            IntPtr L = luaState.L;
            PushSelf(L);
            ToLua.Push(L, (object)key);
            LuaDLL.lua_rawget(L, -2);
            object o = ToLua.ToType(L, -1, typeof(V));
            LuaDLL.lua_pop(L, 2);
            return (V)o;
        }

        public void RawSet<K, V>(K key, V value)
        {
            IntPtr L = luaState.L;
            PushSelf(L);
            ToLua.Push(L, (object)key);
            ToLua.Push(L, (object)value);
            LuaDLL.lua_rawset(L, -3);
            LuaDLL.lua_pop(L, 1);
        }

        /// <summary>The raw length (#t without __len).</summary>
        public int Length
        {
            get
            {
                IntPtr L = luaState.L;
                PushSelf(L);
                int n = LuaDLL.lua_rawlen(L, -1);
                LuaDLL.lua_pop(L, 1);
                return n;
            }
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

        /// <summary>Every key/value pair (raw traversal).</summary>
        public Dictionary<object, object> ToDictionary()
        {
            IntPtr L = luaState.L;
            Lua lua = LuaDLL.Of(L);
            var d = new Dictionary<object, object>();
            PushSelf(L);
            lua.PushNil();
            while (lua.Next(-2))
            {
                object k = ToLua.ToVarObject(L, -2);
                if (k != null) d[k] = ToLua.ToVarObject(L, -1);
                lua.Pop(1);
            }
            lua.Pop(1);
            return d;
        }

        public override string ToString() => "table:" + name;
    }
}
