public partial class DelegateFactory
{
    partial class UnityEngine_Application_AdvertisingIdentifierCallback_Event : LuaInterface.LuaDelegate
	{
        /// <summary>
        /// Keeps the Lua function and a Lua table for a callback that takes a string, a bool and a
        /// string and returns nothing. Call leaves the table out, and CallWithSelf passes it ahead
        /// of the three values.
        /// </summary>
        public UnityEngine_Application_AdvertisingIdentifierCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Each call uses the same frame. BeginPCall opens it, each Push adds one argument in
        /// parameter order, PCall runs the Lua function in protected mode, and EndPCall closes the
        /// frame. For example, ("id", true, "") reaches Lua as three separate arguments in that
        /// order. Changing the order of the pushes changes which Lua parameter gets which value.
        /// </summary>
        public void Call(System.String param0,System.Boolean param1,System.String param2)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Pushing self before the parameters makes the table the Lua function's first argument, as
        /// a function declared with Lua colon syntax expects. The function then sees (self, param0,
        /// param1, param2), four values in all. If self were pushed last, every parameter would
        /// shift by one position.
        /// </summary>
        public void CallWithSelf(System.String param0,System.Boolean param1,System.String param2)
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

    /// <summary>
    /// Both constructors pass straight to LuaDelegate. func and self come from that base, because
    /// this class declares neither. The one-argument form binds only the function. The two-argument
    /// form also binds a table, which CallWithSelf later pushes first.
    /// </summary>
    class UnityEngine_Application_LogCallback_Event : LuaInterface.LuaDelegate
	{
        public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UnityEngine_Application_LogCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes two strings and then the log type value, in that order, and reads nothing back,
        /// so the frame is closed right after PCall. Lua gets them as its first, second and third
        /// parameters.
        /// </summary>
        public void Call(System.String param0,System.String param1,UnityEngine.LogType param2)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Same three values as Call, but self comes first, so the Lua function's fourth parameter
        /// is the log type.
        /// </summary>
        public void CallWithSelf(System.String param0,System.String param1,UnityEngine.LogType param2)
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

    /// <summary>
    /// Adapter for a callback whose single parameter is a float array; it returns nothing.
    /// </summary>
    class UnityEngine_AudioClip_PCMReaderCallback_Event : LuaInterface.LuaDelegate
	{
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMReaderCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the whole array as one argument rather than one value per element. The Lua
        /// function gets exactly one parameter however long the array is, including when it is
        /// empty.
        /// </summary>
        public void Call(System.Single[] param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self is pushed first, so the array becomes the Lua function's second parameter.
        /// </summary>
        public void CallWithSelf(System.Single[] param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback with one Int32 parameter and no result.
    /// </summary>
    class UnityEngine_AudioClip_PCMSetPositionCallback_Event : LuaInterface.LuaDelegate
	{
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UnityEngine_AudioClip_PCMSetPositionCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The integer is pushed as the only argument. No value is read back between PCall and
        /// EndPCall.
        /// </summary>
        public void Call(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// The Lua function receives (self, param0), two arguments.
        /// </summary>
        public void CallWithSelf(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// First adapter in this group that hands a value back to C#. It pushes a key code and returns
    /// the boolean the Lua function produces.
    /// </summary>
    class UICamera_GetKeyStateFunc_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetKeyStateFunc_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetKeyStateFunc_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The result is read with CheckBoolean after PCall and before EndPCall, while the call's
        /// frame is still open. Any edit should keep the order begin, push, call, read, end, with
        /// the read step placed between the call and the end.
        /// </summary>
        public System.Boolean Call(UnityEngine.KeyCode param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same read-before-end order as Call. The only difference is that self is pushed ahead of
        /// the key code.
        /// </summary>
        public System.Boolean CallWithSelf(UnityEngine.KeyCode param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter that maps a string to a float produced by the Lua function.
    /// </summary>
    class UICamera_GetAxisFunc_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetAxisFunc_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetAxisFunc_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The (float) cast converts whatever numeric type CheckNumber returns into a float. When
        /// that type is wider than float, the value is rounded to the nearest float; for example, a
        /// Lua result of 0.1 comes back as the float closest to 0.1. The value is read before
        /// EndPCall closes the frame.
        /// </summary>
        public System.Single Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            System.Single ret = (float)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same conversion and order as Call, with self pushed before the string.
        /// </summary>
        public System.Single CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.Single ret = (float)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter for a callback with no parameters that returns a boolean.
    /// </summary>
    class UICamera_GetAnyKeyFunc_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetAnyKeyFunc_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetAnyKeyFunc_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Nothing is pushed, so the Lua function gets no arguments. Unlike the no-argument
        /// adapters that return nothing, this one still opens an explicit frame, because the
        /// boolean has to be read between PCall and EndPCall.
        /// </summary>
        public System.Boolean Call()
        {
            func.BeginPCall();
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// self is the only argument pushed, so the Lua function sees one parameter.
        /// </summary>
        public System.Boolean CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter that passes an integer to Lua and gets back an object of the mouse-or-touch type.
    /// </summary>
    class UICamera_GetMouseDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetMouseDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetMouseDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// CheckObject is given the expected type, and its result is also cast to that type before
        /// the frame closes. Under C# rules, the explicit cast throws InvalidCastException if the
        /// object handed back is of a different type.
        /// </summary>
        public UICamera.MouseOrTouch Call(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            UICamera.MouseOrTouch ret = (UICamera.MouseOrTouch)func.CheckObject(typeof(UICamera.MouseOrTouch));
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same typed read and cast as Call. The integer becomes the Lua function's second
        /// parameter, after self.
        /// </summary>
        public UICamera.MouseOrTouch CallWithSelf(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            UICamera.MouseOrTouch ret = (UICamera.MouseOrTouch)func.CheckObject(typeof(UICamera.MouseOrTouch));
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter taking an integer and a boolean and returning a mouse-or-touch object.
    /// </summary>
    class UICamera_GetTouchDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetTouchDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetTouchDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the integer and then the boolean, so Lua receives them in that order. The result
        /// is read with a typed CheckObject before EndPCall.
        /// </summary>
        public UICamera.MouseOrTouch Call(System.Int32 param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UICamera.MouseOrTouch ret = (UICamera.MouseOrTouch)func.CheckObject(typeof(UICamera.MouseOrTouch));
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Lua receives (self, param0, param1), and the typed result is read before the frame
        /// closes.
        /// </summary>
        public UICamera.MouseOrTouch CallWithSelf(System.Int32 param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UICamera.MouseOrTouch ret = (UICamera.MouseOrTouch)func.CheckObject(typeof(UICamera.MouseOrTouch));
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter for a callback that takes one integer and returns nothing.
    /// </summary>
    class UICamera_RemoveTouchDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_RemoveTouchDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_RemoveTouchDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Only the integer is pushed, and nothing is read back. This is the same frame pattern as
        /// the other void adapters that take arguments.
        /// </summary>
        public void Call(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self comes first, then the integer.
        /// </summary>
        public void CallWithSelf(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback with no parameters and no result.
    /// </summary>
    class UICamera_OnScreenResize_Event : LuaInterface.LuaDelegate
	{
        public UICamera_OnScreenResize_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_OnScreenResize_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// With no arguments and no result, Call delegates to func.Call() in one step instead of
        /// building the frame by hand.
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// CallWithSelf cannot use the one-step func.Call(), because it has to push self. So it
        /// opens the frame explicitly: begin, push self, call, end.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Another adapter with no parameters and no result, built the same way as the screen-resize
    /// adapter.
    /// </summary>
    class UICamera_OnCustomInput_Event : LuaInterface.LuaDelegate
	{
        public UICamera_OnCustomInput_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_OnCustomInput_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call(), since there is nothing to push or read.
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so the table can be passed as the single argument.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UICamera_OnSchemeChange_Event : LuaInterface.LuaDelegate
	{
        public UICamera_OnSchemeChange_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_OnSchemeChange_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Pushes self as the only argument inside an explicit frame.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback that takes one GameObject.
    /// </summary>
    class UICamera_VoidDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_VoidDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_VoidDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The GameObject goes through PushSealed&lt;GameObject&gt; rather than Push. This file
        /// uses the generic form for GameObject, Transform, UIPanel, MeshFilter, MeshRenderer and
        /// the List parameters, and plain Push for other object types such as UIWidget, UIDrawCall
        /// and Material. When adding a parameter of one of those types, follow the same choice.
        /// </summary>
        public void Call(UnityEngine.GameObject param0)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// The GameObject is pushed after self with the same generic call.
        /// </summary>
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
    /// Adapter taking a GameObject and a boolean.
    /// </summary>
    class UICamera_BoolDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_BoolDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_BoolDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The GameObject is pushed first through PushSealed, then the boolean through Push. Lua
        /// gets two arguments and returns nothing that is read.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,System.Boolean param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Three arguments reach Lua: self, the GameObject and the boolean.
        /// </summary>
        public void CallWithSelf(UnityEngine.GameObject param0,System.Boolean param1)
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
    /// Adapter taking a GameObject and a float.
    /// </summary>
    class UICamera_FloatDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_FloatDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_FloatDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Same two-step push as the boolean variant, but the second argument is a float.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,System.Single param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self, the GameObject and the float, in that order.
        /// </summary>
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
    /// Adapter taking a GameObject and a Vector2.
    /// </summary>
    class UICamera_VectorDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_VectorDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_VectorDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The Vector2 is pushed as a single argument rather than as separate x and y numbers. Lua
        /// therefore receives two parameters in total.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,UnityEngine.Vector2 param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self comes first, so the Vector2 is the Lua function's third parameter.
        /// </summary>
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
    /// Adapter taking two GameObjects.
    /// </summary>
    class UICamera_ObjectDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_ObjectDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_ObjectDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Both GameObjects go through PushSealed in parameter order. Swapping these two lines
        /// would silently swap the two objects on the Lua side, because both have the same type.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Lua receives (self, param0, param1).
        /// </summary>
        public void CallWithSelf(UnityEngine.GameObject param0,UnityEngine.GameObject param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.PushSealed<UnityEngine.GameObject>(param1);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter taking a GameObject and a key code.
    /// </summary>
    class UICamera_KeyCodeDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_KeyCodeDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_KeyCodeDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The GameObject is pushed through PushSealed and the key code through Push. Nothing is
        /// read back.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,UnityEngine.KeyCode param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self first, then the GameObject and the key code.
        /// </summary>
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
    /// Adapter for a callback that takes only a Vector2.
    /// </summary>
    class UICamera_MoveDelegate_Event : LuaInterface.LuaDelegate
	{
        public UICamera_MoveDelegate_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_MoveDelegate_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The Vector2 is the single argument, pushed as one value.
        /// </summary>
        public void Call(UnityEngine.Vector2 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Lua sees (self, param0).
        /// </summary>
        public void CallWithSelf(UnityEngine.Vector2 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback with no parameters that returns an Int32.
    /// </summary>
    class UICamera_GetTouchCountCallback_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetTouchCountCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetTouchCountCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// When the number read back has a fractional part, the (int) cast drops it toward zero: a
        /// Lua result of 2.9 gives 2, and -1.5 gives -1. Because the result has to be read before
        /// EndPCall, this no-argument call uses the explicit frame instead of func.Call().
        /// </summary>
        public System.Int32 Call()
        {
            func.BeginPCall();
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same truncating cast as Call. self is the only argument pushed.
        /// </summary>
        public System.Int32 CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter that passes an integer to Lua and gets back a touch object.
    /// </summary>
    class UICamera_GetTouchCallback_Event : LuaInterface.LuaDelegate
	{
        public UICamera_GetTouchCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UICamera_GetTouchCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The result is read through CheckObject with the touch type and then cast to that type,
        /// before the frame is closed.
        /// </summary>
        public UICamera.Touch Call(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            UICamera.Touch ret = (UICamera.Touch)func.CheckObject(typeof(UICamera.Touch));
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same typed read as Call, with self pushed ahead of the integer.
        /// </summary>
        public UICamera.Touch CallWithSelf(System.Int32 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            UICamera.Touch ret = (UICamera.Touch)func.CheckObject(typeof(UICamera.Touch));
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter for a string-to-string callback.
    /// </summary>
    class UILabel_ModifierFunc_Event : LuaInterface.LuaDelegate
	{
        public UILabel_ModifierFunc_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UILabel_ModifierFunc_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the input string and reads the Lua function's string result with CheckString
        /// after PCall. The result is held in ret and returned only once EndPCall has closed the
        /// frame.
        /// </summary>
        public System.String Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            System.String ret = func.CheckString();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// The same string round trip, with self as the Lua function's first parameter.
        /// </summary>
        public System.String CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.String ret = func.CheckString();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UIWidget_OnDimensionsChanged_Event : LuaInterface.LuaDelegate
	{
        public UIWidget_OnDimensionsChanged_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIWidget_OnDimensionsChanged_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback with five parameters: a widget, an integer and three lists, with no
    /// result.
    /// </summary>
    class UIWidget_OnPostFillCallback_Event : LuaInterface.LuaDelegate
	{
        public UIWidget_OnPostFillCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIWidget_OnPostFillCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The widget is pushed with Push, the integer with Push, and the three lists with
        /// PushSealed in the order Vector3, Vector2, Color. Lua therefore receives five arguments,
        /// with each list as a single argument rather than its elements. Keep the list order in
        /// step with the parameter order.
        /// </summary>
        public void Call(UIWidget param0,System.Int32 param1,System.Collections.Generic.List<UnityEngine.Vector3> param2,System.Collections.Generic.List<UnityEngine.Vector2> param3,System.Collections.Generic.List<UnityEngine.Color> param4)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Vector3>>(param2);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Vector2>>(param3);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Color>>(param4);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Six arguments reach Lua, with self first and the five parameters after it in the same
        /// order as Call.
        /// </summary>
        public void CallWithSelf(UIWidget param0,System.Int32 param1,System.Collections.Generic.List<UnityEngine.Vector3> param2,System.Collections.Generic.List<UnityEngine.Vector2> param3,System.Collections.Generic.List<UnityEngine.Color> param4)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Vector3>>(param2);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Vector2>>(param3);
            func.PushSealed<System.Collections.Generic.List<UnityEngine.Color>>(param4);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter for a callback that takes a Material and returns nothing.
    /// </summary>
    class UIDrawCall_OnRenderCallback_Event : LuaInterface.LuaDelegate
	{
        public UIDrawCall_OnRenderCallback_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIDrawCall_OnRenderCallback_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The Material is pushed with plain Push, not PushSealed.
        /// </summary>
        public void Call(UnityEngine.Material param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Lua sees (self, param0).
        /// </summary>
        public void CallWithSelf(UnityEngine.Material param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter that passes a Vector3 to Lua and returns a boolean.
    /// </summary>
    class UIWidget_HitCheck_Event : LuaInterface.LuaDelegate
	{
        public UIWidget_HitCheck_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIWidget_HitCheck_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the Vector3 as one argument and reads the boolean with CheckBoolean before
        /// EndPCall. The boolean is what Call returns.
        /// </summary>
        public System.Boolean Call(UnityEngine.Vector3 param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same boolean read, with self as the first argument.
        /// </summary>
        public System.Boolean CallWithSelf(UnityEngine.Vector3 param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            System.Boolean ret = func.CheckBoolean();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter that passes a string to Lua and gets back a symbol object.
    /// </summary>
    class NGUIText_OnGetBMSymbolCallBack_Event : LuaInterface.LuaDelegate
	{
        public NGUIText_OnGetBMSymbolCallBack_Event(LuaInterface.LuaFunction func) : base(func) { }
        public NGUIText_OnGetBMSymbolCallBack_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the string. The returned value is checked against the symbol type by CheckObject
        /// and then cast to it, while the frame is still open.
        /// </summary>
        public BMSymbol Call(System.String param0)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PCall();
            BMSymbol ret = (BMSymbol)func.CheckObject(typeof(BMSymbol));
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same typed result, with self passed ahead of the string.
        /// </summary>
        public BMSymbol CallWithSelf(System.String param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PCall();
            BMSymbol ret = (BMSymbol)func.CheckObject(typeof(BMSymbol));
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter taking a GameObject, a string array and a Vector2 array, with no result.
    /// </summary>
    class NGUIText_OnExcuteBMSymbolCallBack_Event : LuaInterface.LuaDelegate
	{
        public NGUIText_OnExcuteBMSymbolCallBack_Event(LuaInterface.LuaFunction func) : base(func) { }
        public NGUIText_OnExcuteBMSymbolCallBack_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The GameObject goes through PushSealed, and each array goes through Push as a single
        /// argument. Lua therefore receives exactly three arguments whatever the array lengths are,
        /// including empty arrays.
        /// </summary>
        public void Call(UnityEngine.GameObject param0,System.String[] param1,UnityEngine.Vector2[] param2)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.GameObject>(param0);
            func.Push(param1);
            func.Push(param2);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Four arguments reach Lua, with self first.
        /// </summary>
        public void CallWithSelf(UnityEngine.GameObject param0,System.String[] param1,UnityEngine.Vector2[] param2)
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
    /// Adapter with no parameters and no result.
    /// </summary>
    class UIPanel_OnGeometryUpdated_Event : LuaInterface.LuaDelegate
	{
        public UIPanel_OnGeometryUpdated_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIPanel_OnGeometryUpdated_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter taking one UIPanel and returning nothing.
    /// </summary>
    class UIPanel_OnClippingMoved_Event : LuaInterface.LuaDelegate
	{
        public UIPanel_OnClippingMoved_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIPanel_OnClippingMoved_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The panel is pushed with PushSealed&lt;UIPanel&gt;, the generic form this file uses for
        /// that type.
        /// </summary>
        public void Call(UIPanel param0)
        {
            func.BeginPCall();
            func.PushSealed<UIPanel>(param0);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// Lua sees (self, param0).
        /// </summary>
        public void CallWithSelf(UIPanel param0)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UIPanel>(param0);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter taking a widget and a Material and returning a Material.
    /// </summary>
    class UIPanel_OnCreateMaterial_Event : LuaInterface.LuaDelegate
	{
        public UIPanel_OnCreateMaterial_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIPanel_OnCreateMaterial_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Pushes the widget and then the input Material with plain Push. It reads the result as a
        /// Material through CheckObject and a cast, before the frame closes, so the Lua function's
        /// return value becomes the Material given back to C#.
        /// </summary>
        public UnityEngine.Material Call(UIWidget param0,UnityEngine.Material param1)
        {
            func.BeginPCall();
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UnityEngine.Material ret = (UnityEngine.Material)func.CheckObject(typeof(UnityEngine.Material));
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same typed Material result, with self as the first of three arguments.
        /// </summary>
        public UnityEngine.Material CallWithSelf(UIWidget param0,UnityEngine.Material param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.Push(param1);
            func.PCall();
            UnityEngine.Material ret = (UnityEngine.Material)func.CheckObject(typeof(UnityEngine.Material));
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter taking a draw call, a mesh filter and a mesh renderer, with no result.
    /// </summary>
    class UIDrawCall_OnCreateDrawCall_Event : LuaInterface.LuaDelegate
	{
        public UIDrawCall_OnCreateDrawCall_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIDrawCall_OnCreateDrawCall_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// The draw call is pushed with Push, while the MeshFilter and MeshRenderer use their
        /// PushSealed forms. Lua gets the three values in parameter order.
        /// </summary>
        public void Call(UIDrawCall param0,UnityEngine.MeshFilter param1,UnityEngine.MeshRenderer param2)
        {
            func.BeginPCall();
            func.Push(param0);
            func.PushSealed<UnityEngine.MeshFilter>(param1);
            func.PushSealed<UnityEngine.MeshRenderer>(param2);
            func.PCall();
            func.EndPCall();
        }
        
        /// <summary>
        /// self first, then the same three values.
        /// </summary>
        public void CallWithSelf(UIDrawCall param0,UnityEngine.MeshFilter param1,UnityEngine.MeshRenderer param2)
        {
            func.BeginPCall();
            func.Push(self);
            func.Push(param0);
            func.PushSealed<UnityEngine.MeshFilter>(param1);
            func.PushSealed<UnityEngine.MeshRenderer>(param2);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UIScrollView_OnDragNotification_Event : LuaInterface.LuaDelegate
	{
        public UIScrollView_OnDragNotification_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIScrollView_OnDragNotification_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UIProgressBar_OnDragFinished_Event : LuaInterface.LuaDelegate
	{
        public UIProgressBar_OnDragFinished_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIProgressBar_OnDragFinished_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UIGrid_OnReposition_Event : LuaInterface.LuaDelegate
	{
        public UIGrid_OnReposition_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UIGrid_OnReposition_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Adapter that lets a Lua function act as a comparison of two Transforms, returning an Int32
    /// whose sign orders them.
    /// </summary>
    class System_Comparison_UnityEngine_Transform_Event : LuaInterface.LuaDelegate
	{
        public System_Comparison_UnityEngine_Transform_Event(LuaInterface.LuaFunction func) : base(func) { }
        public System_Comparison_UnityEngine_Transform_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// Both Transforms are pushed through PushSealed, left operand first. The (int) cast
        /// truncates toward zero, so any fractional result between -1 and 1, such as 0.5 or -0.5,
        /// becomes 0 and is read as "equal". A Lua comparer should therefore return whole numbers,
        /// such as -1, 0 and 1.
        /// </summary>
        public System.Int32 Call(UnityEngine.Transform param0,UnityEngine.Transform param1)
        {
            func.BeginPCall();
            func.PushSealed<UnityEngine.Transform>(param0);
            func.PushSealed<UnityEngine.Transform>(param1);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
        
        /// <summary>
        /// Same truncating comparison result, with self pushed before the two Transforms.
        /// </summary>
        public System.Int32 CallWithSelf(UnityEngine.Transform param0,UnityEngine.Transform param1)
        {
            func.BeginPCall();
            func.Push(self);
            func.PushSealed<UnityEngine.Transform>(param0);
            func.PushSealed<UnityEngine.Transform>(param1);
            func.PCall();
            System.Int32 ret = (int)func.CheckNumber();
            func.EndPCall();
            return ret;
        }
    }

    /// <summary>
    /// Adapter with no parameters and no result.
    /// </summary>
    class UITable_OnReposition_Event : LuaInterface.LuaDelegate
	{
        public UITable_OnReposition_Event(LuaInterface.LuaFunction func) : base(func) { }
        public UITable_OnReposition_Event(LuaInterface.LuaFunction func,LuaInterface.LuaTable self) : base(func,self) { }
        
        /// <summary>
        /// One-step func.Call().
        /// </summary>
        public void Call()
        {
            func.Call();
        }
        
        /// <summary>
        /// Explicit frame so that self can be passed.
        /// </summary>
        public void CallWithSelf()
        {
            func.BeginPCall();
            func.Push(self);
            func.PCall();
            func.EndPCall();
        }
    }

    partial class UIToggle_Validate_Event : LuaInterface.LuaDelegate
	{
        /// <summary>
        /// Binds only the Lua function, passing it to the LuaDelegate constructor without a self
        /// table.
        /// </summary>
        public UIToggle_Validate_Event(LuaInterface.LuaFunction func) : base(func) { }
    }


}
