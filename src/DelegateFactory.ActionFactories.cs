/*
 * Turns Lua functions into typed .NET delegates so C# code can invoke Lua callbacks. Each nested
 * *_Event class wraps a LuaFunction and exposes Call and CallWithSelf methods that match one
 * delegate signature. Call passes the arguments to the function. CallWithSelf first pushes the
 * stored self table, as a Lua method call does. The factory methods pick one of those two methods
 * according to a flag, bind it as the delegate, and return a do-nothing delegate when no function
 * is given. Matching Check_ and Push_ helpers forward type checks and stack pushes for the same
 * delegate types to TypeChecker and ToLua.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using Object = UnityEngine.Object;

public partial class DelegateFactory {
    /// <summary>
    /// A static registry that maps a delegate Type to the DelegateCreate entry for that type; it is
    /// shared by every instance of the class.
    /// </summary>
    public static Dictionary<Type, DelegateCreate> dict = new Dictionary<Type, DelegateCreate>();
    /// <summary>
    /// A single shared instance created during type initialization. The factory methods below are
    /// instance methods, so some instance like this one is needed to call them.
    /// </summary>
    private static DelegateFactory factory = new DelegateFactory();
    /// <summary>
    /// Each wrapper class follows the same pattern: the one-argument constructor keeps only the
    /// function, and the two-argument constructor also keeps a self table. Calling CallWithSelf on
    /// an instance built without self would push whatever the base class holds for self.
    /// </summary>
    class System_Action_Event : LuaDelegate {
        public System_Action_Event(LuaFunction func) : base(func) { }
        public System_Action_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// With no arguments and no return value, the function is invoked directly through
        /// func.Call rather than the explicit BeginPCall/PCall/EndPCall sequence.
        /// </summary>
        public void Call() {
            func.Call();
        }
        /// <summary>
        /// Self is pushed as the only argument, so a Lua function written as function(self)
        /// receives the table captured at construction.
        /// </summary>
        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Has the same shape as the System.Action wrapper above: the function takes no arguments, and
    /// Call and CallWithSelf differ only in whether self is pushed.
    /// </summary>
    class UnityEngine_Events_UnityAction_Event : LuaDelegate {
        public UnityEngine_Events_UnityAction_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Events_UnityAction_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() {
            func.Call();
        }
        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Backs an int predicate. The Lua function's first return value is checked as a boolean and
    /// becomes the C# result.
    /// </summary>
    class System_Predicate_int_Event : LuaDelegate {
        public System_Predicate_int_Event(LuaFunction func) : base(func) { }
        public System_Predicate_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        /// <summary>
        /// Arguments are pushed between BeginPCall and PCall. The result is read after PCall and
        /// before EndPCall, the order every returning wrapper here follows.
        /// </summary>
        public bool Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // CheckBoolean checks the Lua return value as a boolean rather than converting it by
            // truthiness, so the function is expected to return true or false.
            bool __o = func.CheckBoolean();
            func.EndPCall();
            return __o;
        }
        /// <summary>
        /// Self goes on the stack before param0, so the Lua function sees (self, param0). For
        /// example, CallWithSelf(5) runs f(self, 5).
        /// </summary>
        public bool CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            bool __o = func.CheckBoolean();
            func.EndPCall();
            return __o;
        }
    }
    /// <summary>
    /// Wraps a void int callback. It pushes the argument and calls the function, and no return
    /// value is read.
    /// </summary>
    class System_Action_int_Event : LuaDelegate {
        public System_Action_int_Event(LuaFunction func) : base(func) { }
        public System_Action_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Backs Comparison&lt;int&gt;, as used by sorting. The Lua function must return a number whose
    /// sign orders param0 against param1: negative means param0 comes first, zero means the two are
    /// equal, and positive means param1 comes first.
    /// </summary>
    class System_Comparison_int_Event : LuaDelegate {
        public System_Comparison_int_Event(LuaFunction func) : base(func) { }
        public System_Comparison_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public int Call(int param0, int param1) {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            // The cast to int drops any fractional part toward zero. A Lua return of 2.7 becomes
            // 2, and -0.5 becomes 0, which a sort would then read as "equal".
            int __o = (int)func.CheckNumber();
            func.EndPCall();
            return __o;
        }
        /// <summary>
        /// Pushes self, param0 and param1 in that order, so the Lua signature is f(self, a, b).
        /// </summary>
        public int CallWithSelf(int param0, int param1) {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            int __o = (int)func.CheckNumber();
            func.EndPCall();
            return __o;
        }
    }
    /// <summary>
    /// Backs Func&lt;int,int&gt;. The single int is pushed and the numeric result is cast back to
    /// int with truncation.
    /// </summary>
    class System_Func_int_int_Event : LuaDelegate {
        public System_Func_int_int_Event(LuaFunction func) : base(func) { }
        public System_Func_int_int_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public int Call(int param0) {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // A fractional return loses its fraction here. For example, 7.9 comes back as 7.
            int __o = (int)func.CheckNumber();
            func.EndPCall();
            return __o;
        }
        public int CallWithSelf(int param0) {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            int __o = (int)func.CheckNumber();
            func.EndPCall();
            return __o;
        }
    }
    /// <summary>
    /// Used for a callback that takes a GameObject. The argument is pushed with PushSealed instead
    /// of the general Push used for ints and self.
    /// </summary>
    class UICenterOnChild_OnCenterCallback_Event : LuaDelegate {
        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func) : base(func) { }
        public UICenterOnChild_OnCenterCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(UnityEngine.GameObject param0) {
            func.BeginPCall();
            // Only the GameObject goes on the stack, so the Lua function receives it as its first
            // and only argument.
            func.PushSealed(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.GameObject param0) {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// Camera callbacks follow the GameObject wrapper exactly, again pushing the argument through
    /// PushSealed.
    /// </summary>
    class UnityEngine_Camera_CameraCallback_Event : LuaDelegate {
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Camera_CameraCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.PushSealed(param0);
            func.PCall();
            func.EndPCall();
        }
        public void CallWithSelf(UnityEngine.Camera param0) {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    /// <summary>
    /// A parameterless callback wrapper with the same Call and CallWithSelf split as the
    /// System.Action wrapper.
    /// </summary>
    class UnityEngine_Application_LowMemoryCallback_Event : LuaDelegate {
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func) : base(func) { }
        public UnityEngine_Application_LowMemoryCallback_Event(LuaFunction func, LuaTable self) : base(func, self) { }
        public void Call() {
            func.Call();
        }
        public void CallWithSelf() {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }
    partial class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaDelegate {
        /// <summary>
        /// The class is declared partial, so the compiler merges this constructor with any other
        /// declaration of the same class. Only the function-only constructor is declared at this
        /// point.
        /// </summary>
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaFunction func) : base(func) { }
    }
    /// <summary>
    /// Forwards the delegate to ToLua.Push unchanged, so the way it is represented in Lua is
    /// decided there.
    /// </summary>
    private void Push_System_Action_EventDelegate(IntPtr L, System.Action<EventDelegate> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// If func is null, the method returns a comparison that always reports equality (0), so
    /// callers never receive a null delegate. Otherwise flag chooses the binding: false binds Call
    /// with the function alone, and true binds CallWithSelf with the self table.
    /// </summary>
    public System.Comparison<EventDelegate> System_Comparison_EventDelegate(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // The fallback ignores both arguments. A sort that uses it treats every pair of
            // EventDelegate values as equal.
            System.Comparison<EventDelegate> fn = delegate (EventDelegate param0, EventDelegate param1) {
                return 0;
            };
            return fn;
        }
        // flag alone decides whether self is used. When flag is false, the self argument is
        // ignored even if it is non-null.
        if (!flag) {
            System_Comparison_EventDelegate_Event target = new System_Comparison_EventDelegate_Event(func);
            System.Comparison<EventDelegate> d = target.Call;
            // The wrapper keeps the MethodInfo of the delegate it was bound to, Call or
            // CallWithSelf, taken from d.Method after the binding.
            target.method = d.Method;
            return d;
        } else {
            // Builds the wrapper with both function and self, because CallWithSelf pushes self
            // before the two EventDelegate arguments.
            System_Comparison_EventDelegate_Event target = new System_Comparison_EventDelegate_Event(func, self);
            System.Comparison<EventDelegate> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Asks TypeChecker whether the value at stack position pos is acceptable as
    /// Comparison&lt;EventDelegate&gt;, passing the exact closed generic type.
    /// </summary>
    private bool Check_System_Comparison_EventDelegate(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<EventDelegate>), L, pos);
    }
    /// <summary>
    /// A thin forwarder to ToLua.Push for this delegate type. Each Push_ helper below works the
    /// same way.
    /// </summary>
    private void Push_System_Comparison_EventDelegate(IntPtr L, System.Comparison<EventDelegate> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a two-argument CAction over UIDragDropItemEx. Its null fallback returns immediately
    /// and does nothing, and flag selects Call or CallWithSelf as in the comparison factory above.
    /// </summary>
    public CAction<UIDragDropItemEx, UIDragDropItemEx> CAction_UIDragDropItemEx_UIDragDropItemEx(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<UIDragDropItemEx, UIDragDropItemEx> fn = delegate (UIDragDropItemEx param0, UIDragDropItemEx param1) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_UIDragDropItemEx_UIDragDropItemEx_Event target = new CAction_UIDragDropItemEx_UIDragDropItemEx_Event(func);
            CAction<UIDragDropItemEx, UIDragDropItemEx> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            // In the self case the Lua function receives (self, param0, param1). For example, a
            // delegate built with flag true and table t runs f(t, a, b).
            CAction_UIDragDropItemEx_UIDragDropItemEx_Event target = new CAction_UIDragDropItemEx_UIDragDropItemEx_Event(func, self);
            CAction<UIDragDropItemEx, UIDragDropItemEx> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Checks the value at pos against the closed type CAction&lt;UIDragDropItemEx,
    /// UIDragDropItemEx&gt;. A CAction with different type arguments is a distinct type and would
    /// need its own check.
    /// </summary>
    private bool Check_CAction_UIDragDropItemEx_UIDragDropItemEx(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<UIDragDropItemEx, UIDragDropItemEx>), L, pos);
    }
    private void Push_CAction_UIDragDropItemEx_UIDragDropItemEx(IntPtr L, CAction<UIDragDropItemEx, UIDragDropItemEx> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Same construction as the previous factory, for a callback that takes a UIDragDropItemEx and
    /// a GameObject. A null func yields a no-op delegate.
    /// </summary>
    public CAction<UIDragDropItemEx, UnityEngine.GameObject> CAction_UIDragDropItemEx_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<UIDragDropItemEx, UnityEngine.GameObject> fn = delegate (UIDragDropItemEx param0, UnityEngine.GameObject param1) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_UIDragDropItemEx_UnityEngine_GameObject_Event target = new CAction_UIDragDropItemEx_UnityEngine_GameObject_Event(func);
            CAction<UIDragDropItemEx, UnityEngine.GameObject> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_UIDragDropItemEx_UnityEngine_GameObject_Event target = new CAction_UIDragDropItemEx_UnityEngine_GameObject_Event(func, self);
            CAction<UIDragDropItemEx, UnityEngine.GameObject> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_UIDragDropItemEx_UnityEngine_GameObject(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<UIDragDropItemEx, UnityEngine.GameObject>), L, pos);
    }
    private void Push_CAction_UIDragDropItemEx_UnityEngine_GameObject(IntPtr L, CAction<UIDragDropItemEx, UnityEngine.GameObject> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Single-argument CAction over UIDragDropItemEx. Passing null func gives a delegate that can
    /// be invoked but never reaches Lua.
    /// </summary>
    public CAction<UIDragDropItemEx> CAction_UIDragDropItemEx(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<UIDragDropItemEx> fn = delegate (UIDragDropItemEx param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_UIDragDropItemEx_Event target = new CAction_UIDragDropItemEx_Event(func);
            CAction<UIDragDropItemEx> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_UIDragDropItemEx_Event target = new CAction_UIDragDropItemEx_Event(func, self);
            CAction<UIDragDropItemEx> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_UIDragDropItemEx(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<UIDragDropItemEx>), L, pos);
    }
    private void Push_CAction_UIDragDropItemEx(IntPtr L, CAction<UIDragDropItemEx> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a CAction&lt;GameObject&gt;. Invoking the result with a GameObject runs the Lua
    /// function with that object, preceded by self when flag was true.
    /// </summary>
    public CAction<UnityEngine.GameObject> CAction_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<UnityEngine.GameObject> fn = delegate (UnityEngine.GameObject param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_UnityEngine_GameObject_Event target = new CAction_UnityEngine_GameObject_Event(func);
            CAction<UnityEngine.GameObject> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_UnityEngine_GameObject_Event target = new CAction_UnityEngine_GameObject_Event(func, self);
            CAction<UnityEngine.GameObject> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_UnityEngine_GameObject(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<UnityEngine.GameObject>), L, pos);
    }
    private void Push_CAction_UnityEngine_GameObject(IntPtr L, CAction<UnityEngine.GameObject> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a CAction&lt;string&gt;. With flag true and table t, invoking the delegate with "x"
    /// runs f(t, "x").
    /// </summary>
    public CAction<string> CAction_string(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<string> fn = delegate (string param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_string_Event target = new CAction_string_Event(func);
            CAction<string> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_string_Event target = new CAction_string_Event(func, self);
            CAction<string> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_string(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<string>), L, pos);
    }
    private void Push_CAction_string(IntPtr L, CAction<string> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a CAction&lt;bool&gt;. The no-op fallback for a null func discards the bool.
    /// </summary>
    public CAction<bool> CAction_bool(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<bool> fn = delegate (bool param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_bool_Event target = new CAction_bool_Event(func);
            CAction<bool> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_bool_Event target = new CAction_bool_Event(func, self);
            CAction<bool> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_bool(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<bool>), L, pos);
    }
    private void Push_CAction_bool(IntPtr L, CAction<bool> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Two-argument CAction taking a byte and a string. The wrapper's Call and CallWithSelf are
    /// expected to accept that pair in the same order.
    /// </summary>
    public CAction<byte, string> CAction_byte_string(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<byte, string> fn = delegate (byte param0, string param1) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_byte_string_Event target = new CAction_byte_string_Event(func);
            CAction<byte, string> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_byte_string_Event target = new CAction_byte_string_Event(func, self);
            CAction<byte, string> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_byte_string(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<byte, string>), L, pos);
    }
    private void Push_CAction_byte_string(IntPtr L, CAction<byte, string> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a CAction&lt;IEventArgs&gt;. The argument is an interface type, so any implementing
    /// object can be passed through to the Lua function.
    /// </summary>
    public CAction<IEventArgs> CAction_IEventArgs(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<IEventArgs> fn = delegate (IEventArgs param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_IEventArgs_Event target = new CAction_IEventArgs_Event(func);
            CAction<IEventArgs> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_IEventArgs_Event target = new CAction_IEventArgs_Event(func, self);
            CAction<IEventArgs> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_IEventArgs(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<IEventArgs>), L, pos);
    }
    private void Push_CAction_IEventArgs(IntPtr L, CAction<IEventArgs> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Three-argument CAction of bool, float and float. With self, the Lua function receives four
    /// values: (self, b, x, y).
    /// </summary>
    public CAction<bool, float, float> CAction_bool_float_float(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<bool, float, float> fn = delegate (bool param0, float param1, float param2) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_bool_float_float_Event target = new CAction_bool_float_float_Event(func);
            CAction<bool, float, float> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_bool_float_float_Event target = new CAction_bool_float_float_Event(func, self);
            CAction<bool, float, float> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction_bool_float_float(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<bool, float, float>), L, pos);
    }
    private void Push_CAction_bool_float_float(IntPtr L, CAction<bool, float, float> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Parameterless CAction. Without self, the wrapper's Call is bound. With self, CallWithSelf is
    /// bound, and it passes only the table.
    /// </summary>
    public CAction CAction(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction fn = delegate () {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_Event target = new CAction_Event(func);
            CAction d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_Event target = new CAction_Event(func, self);
            CAction d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_CAction(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction), L, pos);
    }
    private void Push_CAction(IntPtr L, CAction o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a Func&lt;string, UIAtlas&gt;. When func is null, the fallback returns null for every
    /// name, so callers of the delegate must handle a null atlas.
    /// </summary>
    public System.Func<string, UIAtlas> System_Func_string_UIAtlas(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            System.Func<string, UIAtlas> fn = delegate (string param0) {
                return null;
            };
            return fn;
        }
        if (!flag) {
            System_Func_string_UIAtlas_Event target = new System_Func_string_UIAtlas_Event(func);
            System.Func<string, UIAtlas> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            System_Func_string_UIAtlas_Event target = new System_Func_string_UIAtlas_Event(func, self);
            System.Func<string, UIAtlas> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// The check uses the two-parameter Func type, so a delegate with a different return type does
    /// not match it.
    /// </summary>
    private bool Check_System_Func_string_UIAtlas(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Func<string, UIAtlas>), L, pos);
    }
    private void Push_System_Func_string_UIAtlas(IntPtr L, System.Func<string, UIAtlas> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds an Action over UnityEngine.Object. The file aliases Object to UnityEngine.Object, and
    /// the full name written here makes the target type explicit.
    /// </summary>
    public System.Action<UnityEngine.Object> System_Action_UnityEngine_Object(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            System.Action<UnityEngine.Object> fn = delegate (UnityEngine.Object param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            System_Action_UnityEngine_Object_Event target = new System_Action_UnityEngine_Object_Event(func);
            System.Action<UnityEngine.Object> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            System_Action_UnityEngine_Object_Event target = new System_Action_UnityEngine_Object_Event(func, self);
            System.Action<UnityEngine.Object> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_System_Action_UnityEngine_Object(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Object>), L, pos);
    }
    private void Push_System_Action_UnityEngine_Object(IntPtr L, System.Action<UnityEngine.Object> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Judging by the anonymous method's signature, the last type argument of RAction is the return
    /// type: it takes a GameObject and two ints and returns a bool.
    /// </summary>
    public RAction<UnityEngine.GameObject, int, int, bool> RAction_UnityEngine_GameObject_int_int_bool(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // The fallback takes only three parameters, which confirms that bool is the result. A
            // null func therefore gives a delegate that always answers false.
            RAction<UnityEngine.GameObject, int, int, bool> fn = delegate (UnityEngine.GameObject param0, int param1, int param2) {
                return false;
            };
            return fn;
        }
        if (!flag) {
            RAction_UnityEngine_GameObject_int_int_bool_Event target = new RAction_UnityEngine_GameObject_int_int_bool_Event(func);
            RAction<UnityEngine.GameObject, int, int, bool> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            RAction_UnityEngine_GameObject_int_int_bool_Event target = new RAction_UnityEngine_GameObject_int_int_bool_Event(func, self);
            RAction<UnityEngine.GameObject, int, int, bool> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// The type passed to the check must list all four type arguments, including the bool result,
    /// to match the delegate built above.
    /// </summary>
    private bool Check_RAction_UnityEngine_GameObject_int_int_bool(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(RAction<UnityEngine.GameObject, int, int, bool>), L, pos);
    }
    private void Push_RAction_UnityEngine_GameObject_int_int_bool(IntPtr L, RAction<UnityEngine.GameObject, int, int, bool> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a Func&lt;int, bool, int&gt;. Its null fallback returns 0 whatever the inputs are.
    /// </summary>
    public System.Func<int, bool, int> System_Func_int_bool_int(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            System.Func<int, bool, int> fn = delegate (int param0, bool param1) {
                return 0;
            };
            return fn;
        }
        if (!flag) {
            System_Func_int_bool_int_Event target = new System_Func_int_bool_int_Event(func);
            System.Func<int, bool, int> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            System_Func_int_bool_int_Event target = new System_Func_int_bool_int_Event(func, self);
            System.Func<int, bool, int> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_System_Func_int_bool_int(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(System.Func<int, bool, int>), L, pos);
    }
    private void Push_System_Func_int_bool_int(IntPtr L, System.Func<int, bool, int> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// An RAction that takes a string and returns an AudioClip. As with the RAction above, the
    /// final type argument is the result.
    /// </summary>
    public RAction<string, UnityEngine.AudioClip> RAction_string_UnityEngine_AudioClip(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // With a null func, every lookup through the returned delegate yields a null
            // AudioClip.
            RAction<string, UnityEngine.AudioClip> fn = delegate (string param0) {
                return null;
            };
            return fn;
        }
        if (!flag) {
            RAction_string_UnityEngine_AudioClip_Event target = new RAction_string_UnityEngine_AudioClip_Event(func);
            RAction<string, UnityEngine.AudioClip> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            RAction_string_UnityEngine_AudioClip_Event target = new RAction_string_UnityEngine_AudioClip_Event(func, self);
            RAction<string, UnityEngine.AudioClip> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    private bool Check_RAction_string_UnityEngine_AudioClip(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(RAction<string, UnityEngine.AudioClip>), L, pos);
    }
    private void Push_RAction_string_UnityEngine_AudioClip(IntPtr L, RAction<string, UnityEngine.AudioClip> o) {
        ToLua.Push(L, o);
    }
    /// <summary>
    /// Builds a CAction&lt;AudioClip&gt;. It is the void counterpart of the RAction above and uses
    /// the same null-fallback and flag rules.
    /// </summary>
    public CAction<UnityEngine.AudioClip> CAction_UnityEngine_AudioClip(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            CAction<UnityEngine.AudioClip> fn = delegate (UnityEngine.AudioClip param0) {
                return;
            };
            return fn;
        }
        if (!flag) {
            CAction_UnityEngine_AudioClip_Event target = new CAction_UnityEngine_AudioClip_Event(func);
            CAction<UnityEngine.AudioClip> d = target.Call;
            target.method = d.Method;
            return d;
        } else {
            CAction_UnityEngine_AudioClip_Event target = new CAction_UnityEngine_AudioClip_Event(func, self);
            CAction<UnityEngine.AudioClip> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }
    /// <summary>
    /// Verifies that the value at pos fits CAction&lt;AudioClip&gt; before a caller converts it
    /// with the factory above.
    /// </summary>
    private bool Check_CAction_UnityEngine_AudioClip(IntPtr L, int pos) {
        return TypeChecker.CheckDelegateType(typeof(CAction<UnityEngine.AudioClip>), L, pos);
    }
    /// <summary>
    /// Last of the Push_ forwarders; it hands the delegate to ToLua.Push without any changes.
    /// </summary>
    private void Push_CAction_UnityEngine_AudioClip(IntPtr L, CAction<UnityEngine.AudioClip> o) {
        ToLua.Push(L, o);
    }
}
