// The DelegateFactory members that DelegateFactory.Register.cs registers and no other file defines:
// the DelegateCreate type, the factory/Check_/Push_ members of the first 19 registered types, and
// the script adapter (*_Event) classes the other files use but do not declare.
using System;
using LuaInterface;

public partial class DelegateFactory
{
    /// <summary>
    /// The creator every registered type is stored under: it wraps func (and self when flag is
    /// true) in a delegate of that type. DelegateTraits receives these too.
    /// </summary>
    public delegate Delegate DelegateCreate(LuaFunction func, LuaTable self, bool flag);

    /// <summary>
    /// Turns a script function into a System.Action: with flag false Call is bound to func alone,
    /// with flag true CallWithSelf passes self first. Every factory below has the same shape, and a
    /// null func gives a do-nothing delegate (or one returning the default value), never null.
    /// </summary>
    public System.Action System_Action(LuaFunction func,LuaTable self,bool flag)
    {
        // A null func means no handler at all rather than an error, and the check comes first so
        // that no adapter is built around a null function.
        if (func == null)
        {
            System.Action fn = delegate(){return;};
            return fn;
        }
        if (!flag)
        {
            // The delegate's target is this adapter, which holds func, so func stays referenced
            // for as long as the returned delegate is.
            System_Action_Event target = new System_Action_Event(func);
            System.Action d = target.Call;
            // Stores on the adapter the MethodInfo of whichever method was bound; it is taken from
            // the delegate itself, so it always names the bound method.
            target.method = d.Method;
            return d;
        }
        else
        {
            // With flag true, self should be the table that the script function expects as its
            // first parameter; even a null self still selects CallWithSelf.
            System_Action_Event target = new System_Action_Event(func,self);
            System.Action d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_System_Action(IntPtr L,int pos)
    {
        // Asks TypeChecker whether the Lua value at stack position pos fits System.Action; pos is
        // a Lua stack index, 1 for the first argument.
        return TypeChecker.CheckDelegateType(typeof(System.Action),L,pos);
    }

    private void Push_System_Action(IntPtr L,System.Action o)
    {
        // Pushes the delegate with ToLua.Push and does no Action-specific handling here.
        ToLua.Push(L,o);
    }

    public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func,LuaTable self,bool flag)
    {
        // UnityAction is the engine's own parameterless callback type; apart from the type, this
        // factory follows System_Action step for step.
        if (func == null)
        {
            UnityEngine.Events.UnityAction fn = delegate(){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_Events_UnityAction_Event target = new UnityEngine_Events_UnityAction_Event(func);
            UnityEngine.Events.UnityAction d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_Events_UnityAction_Event target = new UnityEngine_Events_UnityAction_Event(func,self);
            UnityEngine.Events.UnityAction d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_Events_UnityAction(IntPtr L,int pos)
    {
        // The test is against UnityAction itself, a delegate type distinct from System.Action even
        // though both take no arguments.
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction),L,pos);
    }

    private void Push_UnityEngine_Events_UnityAction(IntPtr L,UnityEngine.Events.UnityAction o)
    {
        ToLua.Push(L,o);
    }

    /// <summary>
    /// Without a script function the predicate matches nothing.
    /// </summary>
    public System.Predicate<System.Int32> System_Predicate_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default predicate is false for every int, so List<int>.Find with it returns 0
            // and FindAll returns an empty list.
            System.Predicate<System.Int32> fn = delegate(System.Int32 param0){return false;};
            return fn;
        }
        if (!flag)
        {
            System_Predicate_int_Event target = new System_Predicate_int_Event(func);
            System.Predicate<System.Int32> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            System_Predicate_int_Event target = new System_Predicate_int_Event(func,self);
            System.Predicate<System.Int32> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_System_Predicate_int(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Predicate<System.Int32>),L,pos);
    }

    private void Push_System_Predicate_int(IntPtr L,System.Predicate<System.Int32> o)
    {
        ToLua.Push(L,o);
    }

    public System.Action<System.Int32> System_Action_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default takes the int and discards it.
            System.Action<System.Int32> fn = delegate(System.Int32 param0){return;};
            return fn;
        }
        if (!flag)
        {
            System_Action_int_Event target = new System_Action_int_Event(func);
            System.Action<System.Int32> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            System_Action_int_Event target = new System_Action_int_Event(func,self);
            System.Action<System.Int32> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_System_Action_int(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32>),L,pos);
    }

    private void Push_System_Action_int(IntPtr L,System.Action<System.Int32> o)
    {
        ToLua.Push(L,o);
    }

    /// <summary>
    /// Without a script function every pair compares equal.
    /// </summary>
    public System.Comparison<System.Int32> System_Comparison_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // When the default is used, List<int>.Sort keeps no promised order, because that sort
            // is not stable.
            System.Comparison<System.Int32> fn = delegate(System.Int32 param0,System.Int32 param1){return 0;};
            return fn;
        }
        if (!flag)
        {
            System_Comparison_int_Event target = new System_Comparison_int_Event(func);
            System.Comparison<System.Int32> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            System_Comparison_int_Event target = new System_Comparison_int_Event(func,self);
            System.Comparison<System.Int32> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_System_Comparison_int(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Comparison<System.Int32>),L,pos);
    }

    private void Push_System_Comparison_int(IntPtr L,System.Comparison<System.Int32> o)
    {
        ToLua.Push(L,o);
    }

    public System.Func<System.Int32,System.Int32> System_Func_int_int(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // Without a script function every input maps to 0: f(42) returns 0, not 42.
            System.Func<System.Int32,System.Int32> fn = delegate(System.Int32 param0){return 0;};
            return fn;
        }
        if (!flag)
        {
            System_Func_int_int_Event target = new System_Func_int_int_Event(func);
            System.Func<System.Int32,System.Int32> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            System_Func_int_int_Event target = new System_Func_int_int_Event(func,self);
            System.Func<System.Int32,System.Int32> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_System_Func_int_int(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Func<System.Int32,System.Int32>),L,pos);
    }

    private void Push_System_Func_int_int(IntPtr L,System.Func<System.Int32,System.Int32> o)
    {
        ToLua.Push(L,o);
    }

    public UICenterOnChild.OnCenterCallback UICenterOnChild_OnCenterCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default receives the centered GameObject and does nothing with it.
            UICenterOnChild.OnCenterCallback fn = delegate(UnityEngine.GameObject param0){return;};
            return fn;
        }
        if (!flag)
        {
            UICenterOnChild_OnCenterCallback_Event target = new UICenterOnChild_OnCenterCallback_Event(func);
            UICenterOnChild.OnCenterCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICenterOnChild_OnCenterCallback_Event target = new UICenterOnChild_OnCenterCallback_Event(func,self);
            UICenterOnChild.OnCenterCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICenterOnChild_OnCenterCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICenterOnChild.OnCenterCallback),L,pos);
    }

    private void Push_UICenterOnChild_OnCenterCallback(IntPtr L,UICenterOnChild.OnCenterCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.Camera.CameraCallback UnityEngine_Camera_CameraCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // Camera.CameraCallback receives the camera concerned; the default ignores it.
            UnityEngine.Camera.CameraCallback fn = delegate(UnityEngine.Camera param0){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func);
            UnityEngine.Camera.CameraCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_Camera_CameraCallback_Event target = new UnityEngine_Camera_CameraCallback_Event(func,self);
            UnityEngine.Camera.CameraCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_Camera_CameraCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Camera.CameraCallback),L,pos);
    }

    private void Push_UnityEngine_Camera_CameraCallback(IntPtr L,UnityEngine.Camera.CameraCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.Application.LowMemoryCallback UnityEngine_Application_LowMemoryCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // Application.LowMemoryCallback has no parameters, so the default has nothing to read
            // and simply returns.
            UnityEngine.Application.LowMemoryCallback fn = delegate(){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func);
            UnityEngine.Application.LowMemoryCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_Application_LowMemoryCallback_Event target = new UnityEngine_Application_LowMemoryCallback_Event(func,self);
            UnityEngine.Application.LowMemoryCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_Application_LowMemoryCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LowMemoryCallback),L,pos);
    }

    private void Push_UnityEngine_Application_LowMemoryCallback(IntPtr L,UnityEngine.Application.LowMemoryCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.Application.AdvertisingIdentifierCallback UnityEngine_Application_AdvertisingIdentifierCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The three parameters are the advertising id, whether tracking is enabled, and an
            // error message, in that order; the default drops all three.
            UnityEngine.Application.AdvertisingIdentifierCallback fn = delegate(System.String param0,System.Boolean param1,System.String param2){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func);
            UnityEngine.Application.AdvertisingIdentifierCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_Application_AdvertisingIdentifierCallback_Event target = new UnityEngine_Application_AdvertisingIdentifierCallback_Event(func,self);
            UnityEngine.Application.AdvertisingIdentifierCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.AdvertisingIdentifierCallback),L,pos);
    }

    private void Push_UnityEngine_Application_AdvertisingIdentifierCallback(IntPtr L,UnityEngine.Application.AdvertisingIdentifierCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.Application.LogCallback UnityEngine_Application_LogCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // Application.LogCallback passes the message, the stack trace and the LogType; the
            // default discards every entry.
            UnityEngine.Application.LogCallback fn = delegate(System.String param0,System.String param1,UnityEngine.LogType param2){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func);
            UnityEngine.Application.LogCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_Application_LogCallback_Event target = new UnityEngine_Application_LogCallback_Event(func,self);
            UnityEngine.Application.LogCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_Application_LogCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Application.LogCallback),L,pos);
    }

    private void Push_UnityEngine_Application_LogCallback(IntPtr L,UnityEngine.Application.LogCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.AudioClip.PCMReaderCallback UnityEngine_AudioClip_PCMReaderCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // PCMReaderCallback hands over a float array for the callback to fill; the default
            // writes nothing into it.
            UnityEngine.AudioClip.PCMReaderCallback fn = delegate(System.Single[] param0){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func);
            UnityEngine.AudioClip.PCMReaderCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_AudioClip_PCMReaderCallback_Event target = new UnityEngine_AudioClip_PCMReaderCallback_Event(func,self);
            UnityEngine.AudioClip.PCMReaderCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMReaderCallback),L,pos);
    }

    private void Push_UnityEngine_AudioClip_PCMReaderCallback(IntPtr L,UnityEngine.AudioClip.PCMReaderCallback o)
    {
        ToLua.Push(L,o);
    }

    public UnityEngine.AudioClip.PCMSetPositionCallback UnityEngine_AudioClip_PCMSetPositionCallback(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The int is the new sample position; the default ignores it.
            UnityEngine.AudioClip.PCMSetPositionCallback fn = delegate(System.Int32 param0){return;};
            return fn;
        }
        if (!flag)
        {
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func);
            UnityEngine.AudioClip.PCMSetPositionCallback d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UnityEngine_AudioClip_PCMSetPositionCallback_Event target = new UnityEngine_AudioClip_PCMSetPositionCallback_Event(func,self);
            UnityEngine.AudioClip.PCMSetPositionCallback d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioClip.PCMSetPositionCallback),L,pos);
    }

    private void Push_UnityEngine_AudioClip_PCMSetPositionCallback(IntPtr L,UnityEngine.AudioClip.PCMSetPositionCallback o)
    {
        ToLua.Push(L,o);
    }

    public UICamera.GetKeyStateFunc UICamera_GetKeyStateFunc(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default answers false for every KeyCode, so no key is reported in the queried
            // state.
            UICamera.GetKeyStateFunc fn = delegate(UnityEngine.KeyCode param0){return false;};
            return fn;
        }
        if (!flag)
        {
            UICamera_GetKeyStateFunc_Event target = new UICamera_GetKeyStateFunc_Event(func);
            UICamera.GetKeyStateFunc d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_GetKeyStateFunc_Event target = new UICamera_GetKeyStateFunc_Event(func,self);
            UICamera.GetKeyStateFunc d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_GetKeyStateFunc(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetKeyStateFunc),L,pos);
    }

    private void Push_UICamera_GetKeyStateFunc(IntPtr L,UICamera.GetKeyStateFunc o)
    {
        ToLua.Push(L,o);
    }

    public UICamera.GetAxisFunc UICamera_GetAxisFunc(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default reports 0f for any axis name, the value of an axis at rest.
            UICamera.GetAxisFunc fn = delegate(System.String param0){return 0f;};
            return fn;
        }
        if (!flag)
        {
            UICamera_GetAxisFunc_Event target = new UICamera_GetAxisFunc_Event(func);
            UICamera.GetAxisFunc d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_GetAxisFunc_Event target = new UICamera_GetAxisFunc_Event(func,self);
            UICamera.GetAxisFunc d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_GetAxisFunc(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetAxisFunc),L,pos);
    }

    private void Push_UICamera_GetAxisFunc(IntPtr L,UICamera.GetAxisFunc o)
    {
        ToLua.Push(L,o);
    }

    public UICamera.GetAnyKeyFunc UICamera_GetAnyKeyFunc(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default returns false, so no key counts as pressed.
            UICamera.GetAnyKeyFunc fn = delegate(){return false;};
            return fn;
        }
        if (!flag)
        {
            UICamera_GetAnyKeyFunc_Event target = new UICamera_GetAnyKeyFunc_Event(func);
            UICamera.GetAnyKeyFunc d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_GetAnyKeyFunc_Event target = new UICamera_GetAnyKeyFunc_Event(func,self);
            UICamera.GetAnyKeyFunc d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_GetAnyKeyFunc(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetAnyKeyFunc),L,pos);
    }

    private void Push_UICamera_GetAnyKeyFunc(IntPtr L,UICamera.GetAnyKeyFunc o)
    {
        ToLua.Push(L,o);
    }

    /// <summary>
    /// Without a script function no mouse state is found, so callers get null.
    /// </summary>
    public UICamera.GetMouseDelegate UICamera_GetMouseDelegate(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            UICamera.GetMouseDelegate fn = delegate(System.Int32 param0){return null;};
            return fn;
        }
        if (!flag)
        {
            UICamera_GetMouseDelegate_Event target = new UICamera_GetMouseDelegate_Event(func);
            UICamera.GetMouseDelegate d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_GetMouseDelegate_Event target = new UICamera_GetMouseDelegate_Event(func,self);
            UICamera.GetMouseDelegate d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_GetMouseDelegate(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetMouseDelegate),L,pos);
    }

    private void Push_UICamera_GetMouseDelegate(IntPtr L,UICamera.GetMouseDelegate o)
    {
        ToLua.Push(L,o);
    }

    public UICamera.GetTouchDelegate UICamera_GetTouchDelegate(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The default takes a touch id and a bool and returns null for every id, so no touch
            // is ever found.
            UICamera.GetTouchDelegate fn = delegate(System.Int32 param0,System.Boolean param1){return null;};
            return fn;
        }
        if (!flag)
        {
            UICamera_GetTouchDelegate_Event target = new UICamera_GetTouchDelegate_Event(func);
            UICamera.GetTouchDelegate d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_GetTouchDelegate_Event target = new UICamera_GetTouchDelegate_Event(func,self);
            UICamera.GetTouchDelegate d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_GetTouchDelegate(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchDelegate),L,pos);
    }

    private void Push_UICamera_GetTouchDelegate(IntPtr L,UICamera.GetTouchDelegate o)
    {
        ToLua.Push(L,o);
    }

    public UICamera.RemoveTouchDelegate UICamera_RemoveTouchDelegate(LuaFunction func,LuaTable self,bool flag)
    {
        if (func == null)
        {
            // The int is the id of the touch to drop; the default drops nothing.
            UICamera.RemoveTouchDelegate fn = delegate(System.Int32 param0){return;};
            return fn;
        }
        if (!flag)
        {
            UICamera_RemoveTouchDelegate_Event target = new UICamera_RemoveTouchDelegate_Event(func);
            UICamera.RemoveTouchDelegate d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {
            UICamera_RemoveTouchDelegate_Event target = new UICamera_RemoveTouchDelegate_Event(func,self);
            UICamera.RemoveTouchDelegate d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

    private bool Check_UICamera_RemoveTouchDelegate(IntPtr L,int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UICamera.RemoveTouchDelegate),L,pos);
    }

    private void Push_UICamera_RemoveTouchDelegate(IntPtr L,UICamera.RemoveTouchDelegate o)
    {
        ToLua.Push(L,o);
    }

    /// <summary>
    /// The rest of the toggle adapter: the one-argument constructor is in
    /// DelegateFactory.EngineUIAdapters.cs.
    /// </summary>
    partial class UIToggle_Validate_Event : LuaDelegate
    {
        /// <summary>
        /// Only the self form is here; self is stored for CallWithSelf and is never read by Call.
        /// </summary>
        public UIToggle_Validate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Boolean Call(System.Boolean param0)
        {
            // BeginPCall has to come before any Push, because the arguments are placed on the
            // stack after the function being called.
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // CheckBoolean requires the script's result to be a boolean, so returning nil or a
            // number is an error rather than false.
            System.Boolean ret = func.CheckBoolean();
            // EndPCall restores the stack after the result has been copied into ret, so nothing
            // from this call is left behind.
            func.EndPCall();
            return ret;
        }

        public System.Boolean CallWithSelf(System.Boolean param0)
        {
            func.BeginPCall();
            // self goes first so that a Lua function written with colon syntax receives it as
            // self: for obj:Validate(v), the script sees obj and then v.
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Script adapters for the delegate types whose factories are in the other parts but whose
    /// adapter class is not: each holds the script function (and self) and pushes the arguments
    /// in order, self first for CallWithSelf; a result is read before EndPCall.
    /// </summary>
    class UIEventListener_VoidDelegate_Event : LuaDelegate
    {
        /// <summary>
        /// The one-argument constructor pairs with Call, which never reads self.
        /// </summary>
        public UIEventListener_VoidDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_VoidDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// The GameObject is the only argument, and nothing is read back from the script.
        /// </summary>
        public void Call(UnityEngine.GameObject param0)
        {
            func.BeginPCall();
            // PushSealed is used because GameObject is a sealed class, so the pushed value's type
            // is already fixed by the type argument.
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0)
        {
            func.BeginPCall();
            // self is pushed with the general Push ahead of the GameObject, so a handler written
            // as a table method receives self and then the object.
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Pushes the GameObject and then the bool, matching the delegate's parameter order; nothing is
    /// returned.
    /// </summary>
    class UIEventListener_BoolDelegate_Event : LuaDelegate
    {
        public UIEventListener_BoolDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_BoolDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,System.Boolean param1)
        {
            // On the Lua side the order is self, the GameObject, then the bool.
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Same shape as the bool adapter, with a float as the second argument, pushed after the
    /// GameObject.
    /// </summary>
    class UIEventListener_FloatDelegate_Event : LuaDelegate
    {
        public UIEventListener_FloatDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_FloatDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,System.Single param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,System.Single param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// The Vector2 is pushed after the GameObject; Call and CallWithSelf differ only in the leading
    /// self.
    /// </summary>
    class UIEventListener_VectorDelegate_Event : LuaDelegate
    {
        public UIEventListener_VectorDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_VectorDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,UnityEngine.Vector2 param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,UnityEngine.Vector2 param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Both parameters are GameObjects, so both use PushSealed, the first and then the second.
    /// </summary>
    class UIEventListener_ObjectDelegate_Event : LuaDelegate
    {
        public UIEventListener_ObjectDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_ObjectDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            // Three values reach the script here: self and the two GameObjects.
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// The KeyCode enum value is pushed as the second argument.
    /// </summary>
    class UIEventListener_KeyCodeDelegate_Event : LuaDelegate
    {
        public UIEventListener_KeyCodeDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_KeyCodeDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,UnityEngine.KeyCode param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,UnityEngine.KeyCode param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Same pushes as the bool listener, but here the script's boolean answer becomes the
    /// delegate's return value.
    /// </summary>
    class UIEventListener_RBoolDelegate_Event : LuaDelegate
    {
        public UIEventListener_RBoolDelegate_Event(LuaFunction func) : base(func) { }
        public UIEventListener_RBoolDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Boolean Call(UnityEngine.GameObject param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }

        public System.Boolean CallWithSelf(UnityEngine.GameObject param0,System.Boolean param1)
        {
            // self is pushed first, and the boolean is still checked after PCall, as in Call.
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// The char goes to the script as its character code, and the script returns the code of the
    /// character to insert (0 rejects it).
    /// </summary>
    class UIInput_OnValidate_Event : LuaDelegate
    {
        public UIInput_OnValidate_Event(LuaFunction func) : base(func) { }
        public UIInput_OnValidate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// The text, the position and the character are pushed in that order.
        /// </summary>
        public System.Char Call(System.String param0,System.Int32 param1,System.Char param2)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            // The cast truncates the returned number: 65.9 yields the character with code 65.
            System.Char ret = (char)func.CheckNumber();
            func.EndPCall();
            return ret;
        }

        public System.Char CallWithSelf(System.String param0,System.Int32 param1,System.Char param2)
        {
            // With self, the script sees four values: self, the text, the position and the
            // character.
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            System.Char ret = (char)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    class EventDelegate_Callback_Event : LuaDelegate
    {
        public EventDelegate_Callback_Event(LuaFunction func) : base(func) { }
        public EventDelegate_Callback_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call()
        {
            // With no arguments and no result, func.Call() covers the whole begin, call and end
            // sequence in one step.
            func.Call();
        }

        public void CallWithSelf()
        {
            // CallWithSelf has one value to push, so it writes the sequence out instead of using
            // Call().
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    class UIWrapContent_OnInitializeItem_Event : LuaDelegate
    {
        public UIWrapContent_OnInitializeItem_Event(LuaFunction func) : base(func) { }
        public UIWrapContent_OnInitializeItem_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.GameObject param0,System.Int32 param1,System.Int32 param2)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0,System.Int32 param1,System.Int32 param2)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Same zero-argument shape as the EventDelegate callback adapter.
    /// </summary>
    class SpringPosition_OnFinished_Event : LuaDelegate
    {
        public SpringPosition_OnFinished_Event(LuaFunction func) : base(func) { }
        public SpringPosition_OnFinished_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            // self is the only value pushed, so the script is called as a method with no further
            // arguments.
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Identical in body to SpringPosition_OnFinished_Event; the two classes differ only in their
    /// name.
    /// </summary>
    class SpringPanel_OnFinished_Event : LuaDelegate
    {
        public SpringPanel_OnFinished_Event(LuaFunction func) : base(func) { }
        public SpringPanel_OnFinished_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call()
        {
            func.Call();
        }

        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    class System_Predicate_EventDelegate_Event : LuaDelegate
    {
        public System_Predicate_EventDelegate_Event(LuaFunction func) : base(func) { }
        public System_Predicate_EventDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Boolean Call(EventDelegate param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // The EventDelegate goes through the general Push, and the script's answer must be a
            // boolean for the predicate to return it.
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }

        public System.Boolean CallWithSelf(EventDelegate param0)
        {
            // self precedes the EventDelegate, so the script receives two values.
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    class System_Action_EventDelegate_Event : LuaDelegate
    {
        public System_Action_EventDelegate_Event(LuaFunction func) : base(func) { }
        public System_Action_EventDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// Pushes one EventDelegate and ignores anything the script returns.
        /// </summary>
        public void Call(EventDelegate param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(EventDelegate param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    class System_Comparison_EventDelegate_Event : LuaDelegate
    {
        public System_Comparison_EventDelegate_Event(LuaFunction func) : base(func) { }
        public System_Comparison_EventDelegate_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Int32 Call(EventDelegate param0,EventDelegate param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            // The cast truncates toward zero: a script returning -0.5 gives 0, so that pair counts
            // as equal, while -1.5 gives -1.
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }

        public System.Int32 CallWithSelf(EventDelegate param0,EventDelegate param1)
        {
            // self precedes the two items; the comparison result is read and truncated the same
            // way as in Call.
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    class CAction_UIDragDropItemEx_UIDragDropItemEx_Event : LuaDelegate
    {
        public CAction_UIDragDropItemEx_UIDragDropItemEx_Event(LuaFunction func) : base(func) { }
        public CAction_UIDragDropItemEx_UIDragDropItemEx_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// Both drag items are pushed in delegate order, the first and then the second.
        /// </summary>
        public void Call(UIDragDropItemEx param0,UIDragDropItemEx param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UIDragDropItemEx param0,UIDragDropItemEx param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_UIDragDropItemEx_UnityEngine_GameObject_Event : LuaDelegate
    {
        public CAction_UIDragDropItemEx_UnityEngine_GameObject_Event(LuaFunction func) : base(func) { }
        public CAction_UIDragDropItemEx_UnityEngine_GameObject_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UIDragDropItemEx param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            func.Push(param0);
            // The item goes through the general Push and the GameObject through PushSealed, each
            // in delegate order.
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UIDragDropItemEx param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_UIDragDropItemEx_Event : LuaDelegate
    {
        public CAction_UIDragDropItemEx_Event(LuaFunction func) : base(func) { }
        public CAction_UIDragDropItemEx_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// A single drag item is pushed as it is; the script's return values are ignored.
        /// </summary>
        public void Call(UIDragDropItemEx param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UIDragDropItemEx param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_UnityEngine_GameObject_Event : LuaDelegate
    {
        public CAction_UnityEngine_GameObject_Event(LuaFunction func) : base(func) { }
        public CAction_UnityEngine_GameObject_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// Same body as the GameObject listener adapter; only the class name differs.
        /// </summary>
        public void Call(UnityEngine.GameObject param0)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.GameObject param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapters for the one-argument string and bool actions: each pushes its value and ignores the
    /// script's results.
    /// </summary>
    class CAction_string_Event : LuaDelegate
    {
        public CAction_string_Event(LuaFunction func) : base(func) { }
        public CAction_string_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_bool_Event : LuaDelegate
    {
        public CAction_bool_Event(LuaFunction func) : base(func) { }
        public CAction_bool_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(System.Boolean param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(System.Boolean param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_byte_string_Event : LuaDelegate
    {
        public CAction_byte_string_Event(LuaFunction func) : base(func) { }
        public CAction_byte_string_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// The byte comes first and the string second, matching the parameter order of Call.
        /// </summary>
        public void Call(System.Byte param0,System.String param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(System.Byte param0,System.String param1)
        {
            func.BeginPCall();
            // With self the script receives self, the byte and the string.
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_IEventArgs_Event : LuaDelegate
    {
        public CAction_IEventArgs_Event(LuaFunction func) : base(func) { }
        public CAction_IEventArgs_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// The event argument is pushed through its interface-typed parameter; no result is read.
        /// </summary>
        public void Call(IEventArgs param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(IEventArgs param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_bool_float_float_Event : LuaDelegate
    {
        public CAction_bool_float_float_Event(LuaFunction func) : base(func) { }
        public CAction_bool_float_float_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(System.Boolean param0,System.Single param1,System.Single param2)
        {
            func.BeginPCall();
            // The bool and the two floats are pushed in declaration order.
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(System.Boolean param0,System.Single param1,System.Single param2)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
    }

    class CAction_Event : LuaDelegate
    {
        public CAction_Event(LuaFunction func) : base(func) { }
        public CAction_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call()
        {
            // Parameterless CAction, with the same shape as the EventDelegate callback adapter.
            func.Call();
        }

        public void CallWithSelf()
        {
            // self is the only value pushed, so a table method is called with nothing after self.
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    class System_Func_string_UIAtlas_Event : LuaDelegate
    {
        public System_Func_string_UIAtlas_Event(LuaFunction func) : base(func) { }
        public System_Func_string_UIAtlas_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public UIAtlas Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            // CheckObject tests the script's result against UIAtlas before the cast, and the cast
            // itself only states the type.
            UIAtlas ret = (UIAtlas)func.CheckObject(typeof(UIAtlas));
            func.EndPCall();
            return ret;
        }

        public UIAtlas CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            UIAtlas ret = (UIAtlas)func.CheckObject(typeof(UIAtlas));
            func.EndPCall();
            return ret;
        }
    }

    class System_Action_UnityEngine_Object_Event : LuaDelegate
    {
        public System_Action_UnityEngine_Object_Event(LuaFunction func) : base(func) { }
        public System_Action_UnityEngine_Object_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public void Call(UnityEngine.Object param0)
        {
            func.BeginPCall();
            // The engine object is pushed as it is, and the script's results are ignored.
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.Object param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// The result comes last in the type list: the script gets a GameObject and two ints and
    /// answers with a bool, as Call's signature shows.
    /// </summary>
    class RAction_UnityEngine_GameObject_int_int_bool_Event : LuaDelegate
    {
        public RAction_UnityEngine_GameObject_int_int_bool_Event(LuaFunction func) : base(func) { }
        public RAction_UnityEngine_GameObject_int_int_bool_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Boolean Call(UnityEngine.GameObject param0,System.Int32 param1,System.Int32 param2)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }

        public System.Boolean CallWithSelf(UnityEngine.GameObject param0,System.Int32 param1,System.Int32 param2)
        {
            // self comes first, so a script method sees self, the GameObject and both ints, and
            // still has to return the bool.
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Func also puts its result last, so an int and a bool go in and an int comes out; a returned
    /// 3.9 becomes 3.
    /// </summary>
    class System_Func_int_bool_int_Event : LuaDelegate
    {
        public System_Func_int_bool_int_Event(LuaFunction func) : base(func) { }
        public System_Func_int_bool_int_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public System.Int32 Call(System.Int32 param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }

        /// <summary>
        /// self precedes the int and the bool; the returned number is truncated to int as in Call.
        /// </summary>
        public System.Int32 CallWithSelf(System.Int32 param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Given a string, the script must return an AudioClip, which CheckObject tests before the
    /// cast.
    /// </summary>
    class RAction_string_UnityEngine_AudioClip_Event : LuaDelegate
    {
        public RAction_string_UnityEngine_AudioClip_Event(LuaFunction func) : base(func) { }
        public RAction_string_UnityEngine_AudioClip_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        public UnityEngine.AudioClip Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            UnityEngine.AudioClip ret = (UnityEngine.AudioClip)func.CheckObject(typeof(UnityEngine.AudioClip));
            func.EndPCall();
            return ret;
        }

        public UnityEngine.AudioClip CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            UnityEngine.AudioClip ret = (UnityEngine.AudioClip)func.CheckObject(typeof(UnityEngine.AudioClip));
            func.EndPCall();
            return ret;
        }
    }

    class CAction_UnityEngine_AudioClip_Event : LuaDelegate
    {
        public CAction_UnityEngine_AudioClip_Event(LuaFunction func) : base(func) { }
        public CAction_UnityEngine_AudioClip_Event(LuaFunction func,LuaTable self) : base(func,self) { }

        /// <summary>
        /// The clip is pushed, and any result from the script is ignored.
        /// </summary>
        public void Call(UnityEngine.AudioClip param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }

        public void CallWithSelf(UnityEngine.AudioClip param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }
}
