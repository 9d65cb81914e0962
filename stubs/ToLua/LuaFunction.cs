// Stand-in for ToLua's LuaFunction: a referenced Lua function called from C#, either in one step
// (Call, LazyCall) or in the generated delegates' sequence BeginPCall, Push..., PCall,
// Check..., EndPCall. A Lua error becomes a LuaException (message with the Lua traceback) and the
// stack is left as it was before BeginPCall.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Calls one referenced Lua function from C#. Unlike ToLua's LuaFunction, this stub has no
    /// Dispose or AddRef, so a caller cannot release its registry reference early.
    /// </summary>
    public class LuaFunction : LuaBaseRef
    {
        int oldTop = -1;
        int argCount;
        int retPos;
        Stack<(int, int, int)> saved;

        public LuaFunction(int reference, LuaState state) : base(reference, state) { }

        IntPtr L => luaState.L;

        // ------------------------------------------------------------------ step by step

        public void BeginPCall()
        {
            if (oldTop >= 0)
            {
                if (saved == null) saved = new Stack<(int, int, int)>();
                saved.Push((oldTop, argCount, retPos));
            }
            oldTop = luaState.BeginCall();
            PushSelf(L);
            argCount = 0;
            retPos = -1;
        }

        public void PCall()
        {
            IntPtr l = L;
            var lua = LuaDLL.Of(l);
            if (lua.PCall(argCount, LuaDLL.LUA_MULTRET, oldTop + 1) != KeraLua.LuaStatus.OK)
            {
                string msg = LuaDLL.lua_tostring(l, -1) ?? "error object is not a string";
                Finish();
                throw new LuaException(msg);
            }
            retPos = oldTop + 2;
        }

        public void EndPCall()
        {
            Finish();
        }

        void Finish()
        {
            if (oldTop >= 0) LuaDLL.lua_settop(L, oldTop);
            if (saved != null && saved.Count > 0) (oldTop, argCount, retPos) = saved.Pop();
            else oldTop = -1;
        }

        public void Push(bool b) { ToLua.Push(L, b); argCount++; }
        public void Push(int n) { ToLua.Push(L, n); argCount++; }
        public void Push(float n) { ToLua.Push(L, n); argCount++; }
        public void Push(string s) { ToLua.Push(L, s); argCount++; }
        public void Push(Enum e) { ToLua.Push(L, e); argCount++; }
        public void Push(Vector2 v) { ToLua.Push(L, v); argCount++; }
        public void Push(Vector3 v) { ToLua.Push(L, v); argCount++; }
        public void Push(LuaBaseRef r) { ToLua.Push(L, r); argCount++; }
        public void Push(Array a) { ToLua.Push(L, a); argCount++; }
        public void Push(UnityEngine.Object o) { ToLua.Push(L, o); argCount++; }
        public void Push(object o) { ToLua.Push(L, o); argCount++; }

        public void PushSealed<T>(T o) { ToLua.PushSealed(L, o); argCount++; }

        public void PushGeneric<T>(T o) { ToLua.PushGeneric(L, o); argCount++; }

        public void PushArgs(object[] args)
        {
            if (args == null) return;
            LuaDLL.lua_checkstack(L, args.Length + 8);
            foreach (object o in args) Push(o);
        }

        public void PushByteBuffer(byte[] b) { ToLua.PushByteBuffer(L, b); argCount++; }

        int NextResult()
        {
            if (retPos < 0) throw new LuaException("LuaFunction: read a result before PCall");
            return retPos++;
        }

        T Checked<T>(Func<IntPtr, int, T> read)
        {
            try
            {
                return read(L, NextResult());
            }
            catch (Exception)
            {
                Finish();
                throw;
            }
        }

        public double CheckNumber() => Checked((l, p) => LuaDLL.luaL_checknumber(l, p));
        public bool CheckBoolean() => Checked((l, p) => LuaDLL.luaL_checkboolean(l, p));
        public string CheckString() => Checked((l, p) => ToLua.CheckString(l, p));
        public object CheckObject(Type t) => Checked((l, p) => ToLua.CheckObject(l, p, t));
        // ------------------------------------------------------------------ one step

        public void Call()
        {
            BeginPCall();
            PCall();
            EndPCall();
        }

        public void Call<T1>(T1 a1)
        {
            BeginPCall();
            PushGeneric(a1);
            PCall();
            EndPCall();
        }

        /// <summary>Calls with any arguments; returns every result (numbers as double, tables as
        /// LuaTable, functions as LuaFunction, userdata as their objects).</summary>
        public object[] LazyCall(params object[] args)
        {
            BeginPCall();
            PushArgs(args);
            PCall();
            int top = LuaDLL.lua_gettop(L);
            object[] r = new object[top - retPos + 1];
            for (int i = 0; i < r.Length; i++) r[i] = ToLua.ToVarObject(L, retPos + i);
            EndPCall();
            return r;
        }

        public override string ToString() => "function:" + name;
    }
}
