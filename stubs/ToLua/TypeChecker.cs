// Stand-in for ToLua's TypeChecker and the per-type trait tables (TypeTraits, DelegateTraits,
// StackTraits): the tests the generated wrappers use to choose an overload by the Lua types of the
// arguments, and the hooks DelegateFactory fills to check, create and push delegate types.
using System;
using UnityEngine;

namespace LuaInterface
{
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos) =>
            TypeTraits<T1>.Check(L, pos);

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos) =>
            TypeTraits<T1>.Check(L, pos) && TypeTraits<T2>.Check(L, pos + 1);

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos) =>
            CheckTypes<T1, T2>(L, pos) && TypeTraits<T3>.Check(L, pos + 2);

        public static bool CheckTypes<T1, T2, T3, T4>(IntPtr L, int pos) =>
            CheckTypes<T1, T2, T3>(L, pos) && TypeTraits<T4>.Check(L, pos + 3);

        public static bool CheckTypes<T1, T2, T3, T4, T5>(IntPtr L, int pos) =>
            CheckTypes<T1, T2, T3, T4>(L, pos) && TypeTraits<T5>.Check(L, pos + 4);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6>(IntPtr L, int pos) =>
            CheckTypes<T1, T2, T3, T4, T5>(L, pos) && TypeTraits<T6>.Check(L, pos + 5);

        public static bool CheckTypes<T1, T2, T3, T4, T5, T6, T7>(IntPtr L, int pos) =>
            CheckTypes<T1, T2, T3, T4, T5, T6>(L, pos) && TypeTraits<T7>.Check(L, pos + 6);

        /// <summary>nil, a Lua function, or a delegate userdata of type t.</summary>
        public static bool CheckDelegateType(Type t, IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TFUNCTION:
                    return true;
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o != null && t.IsInstanceOfType(o);
                default:
                    return false;
            }
        }

        /// <summary>An enum userdata of type t, or a number.</summary>
        public static bool CheckEnumType(Type t, IntPtr L, int pos)
        {
            switch (LuaDLL.lua_type(L, pos))
            {
                case LuaTypes.LUA_TNUMBER:
                    return true;
                case LuaTypes.LUA_TUSERDATA:
                    object o = ToLua.ToObject(L, pos);
                    return o != null && o.GetType() == t;
                default:
                    return false;
            }
        }

        static bool IsNumeric(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
                    return !t.IsEnum;
                default:
                    return false;
            }
        }

        static bool IsTableStruct(Type t) =>
            t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) ||
            t == typeof(Quaternion) || t == typeof(Color) || t == typeof(Rect);

        /// <summary>The default check for t (what TypeTraits&lt;t&gt;.Check starts as).</summary>
        internal static Func<IntPtr, int, bool> MakeCheck(Type t)
        {
            if (t == typeof(object)) return (L, pos) => LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TNONE;
            if (IsNumeric(t)) return (L, pos) => LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TNUMBER;
            if (t == typeof(bool)) return (L, pos) => LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TBOOLEAN;
            if (t == typeof(string)) return (L, pos) => IsNilOr(L, pos, LuaTypes.LUA_TSTRING);
            if (t == typeof(LuaFunction)) return (L, pos) => IsNilOr(L, pos, LuaTypes.LUA_TFUNCTION);
            if (t == typeof(LuaTable)) return (L, pos) => IsNilOr(L, pos, LuaTypes.LUA_TTABLE);
            if (t == typeof(byte[])) return (L, pos) => IsNilOr(L, pos, LuaTypes.LUA_TSTRING) || IsUserDataOf(L, pos, t);
            if (t.IsEnum) return (L, pos) => CheckEnumType(t, L, pos);
            if (typeof(Delegate).IsAssignableFrom(t)) return (L, pos) => CheckDelegateType(t, L, pos);
            if (IsTableStruct(t)) return (L, pos) => LuaDLL.lua_type(L, pos) == LuaTypes.LUA_TTABLE || IsUserDataOf(L, pos, t);
            if (t.IsArray) return (L, pos) => IsNilOr(L, pos, LuaTypes.LUA_TTABLE) || IsUserDataOf(L, pos, t);
            if (t.IsValueType) return (L, pos) => IsUserDataOf(L, pos, t);
            return (L, pos) =>
            {
                LuaTypes lt = LuaDLL.lua_type(L, pos);
                if (lt == LuaTypes.LUA_TNIL) return true;
                if (lt != LuaTypes.LUA_TUSERDATA || ObjectTranslator.GetId(LuaDLL.Of(L), pos) == 0) return false;
                object o = ToLua.ToObject(L, pos);
                return o == null || t.IsInstanceOfType(o); // null: a destroyed engine object reads as nil
            };
        }

        static bool IsNilOr(IntPtr L, int pos, LuaTypes want)
        {
            LuaTypes lt = LuaDLL.lua_type(L, pos);
            return lt == LuaTypes.LUA_TNIL || lt == want;
        }

        static bool IsUserDataOf(IntPtr L, int pos, Type t)
        {
            if (LuaDLL.lua_type(L, pos) != LuaTypes.LUA_TUSERDATA) return false;
            object o = ToLua.ToObject(L, pos);
            return o != null && t.IsInstanceOfType(o);
        }
    }

    /// <summary>How a T argument is recognised on the Lua stack; generated code may replace Check.</summary>
    public static class TypeTraits<T>
    {
        public static Func<IntPtr, int, bool> Check = TypeChecker.MakeCheck(typeof(T));

        public static void Init(Func<IntPtr, int, bool> check)
        {
            if (check != null) Check = check;
        }
    }

    /// <summary>How a T value is pushed to Lua; DelegateFactory sets it for delegate types.</summary>
    public static class StackTraits<T>
    {
        public static Action<IntPtr, T> Push = (L, o) => ToLua.Push(L, (object)o);
    }

    /// <summary>How a Lua function becomes a delegate of type T: Init receives DelegateFactory's
    /// creator, a delegate taking (LuaFunction func, LuaTable self, bool flag) and returning the
    /// delegate.</summary>
    public static class DelegateTraits<T>
    {
        static Func<LuaFunction, LuaTable, bool, Delegate> create;

        public static void Init(Delegate creator)
        {
            if (creator == null) { create = null; return; }
            try
            {
                create = (Func<LuaFunction, LuaTable, bool, Delegate>)Delegate.CreateDelegate(
                    typeof(Func<LuaFunction, LuaTable, bool, Delegate>), creator.Target, creator.Method);
            }
            catch (ArgumentException)
            {
                create = (f, s, flag) => (Delegate)creator.DynamicInvoke(f, s, flag);
            }
        }

        public static T Create(LuaFunction func)
        {
            return Make(func, null, false);
        }

        public static T Create(LuaFunction func, LuaTable self)
        {
            return Make(func, self, true);
        }

        static T Make(LuaFunction func, LuaTable self, bool flag)
        {
            if (create == null) throw new LuaException("delegate type " + typeof(T).FullName + " is not registered (DelegateFactory.Init)");
            return (T)(object)create(func, self, flag);
        }
    }
}
