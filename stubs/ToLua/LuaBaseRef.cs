// Stand-in for ToLua's LuaBaseRef: a C# handle on a Lua value kept alive by a registry reference.
// Two handles are equal when they hold the same Lua value. A handle the C# GC collects gives its
// reference back at the next LuaState.Collect().
using System;
using KeraLua;

namespace LuaInterface
{
    public abstract class LuaBaseRef
    {
        public string name;
        protected int reference;
        protected LuaState luaState;
        readonly IntPtr pointer;

        protected LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
            Lua lua = LuaDLL.Of(state.L);
            lua.RawGetInteger(LuaRegistry.Index, reference);
            pointer = lua.ToPointer(-1);
            lua.Pop(1);
        }

        ~LuaBaseRef()
        {
            if (reference > 0 && luaState != null) luaState.DelayUnref(reference);
        }

        public bool IsAlive => reference > 0 && luaState != null && !luaState.IsDisposed;

        /// <summary>Pushes the referenced value on L (the state or one of its coroutines).</summary>
        public void PushSelf(IntPtr L)
        {
            if (!IsAlive) throw new LuaException(GetType().Name + " " + name + " has been disposed");
            LuaDLL.Of(L).RawGetInteger(LuaRegistry.Index, reference);
        }

        public override bool Equals(object o) => o is LuaBaseRef r && r.pointer == pointer && r.luaState == luaState;

        public override int GetHashCode() => pointer.GetHashCode();

        public static bool operator ==(LuaBaseRef a, LuaBaseRef b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.Equals(b);
        }

        public static bool operator !=(LuaBaseRef a, LuaBaseRef b) => !(a == b);
    }
}
