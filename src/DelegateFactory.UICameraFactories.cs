/*
 * Converts Lua callbacks into typed C# delegates for a set of NGUI delegate types on UICamera,
 * UILabel, UIWidget, UIDrawCall, NGUIText and UIPanel, and gives each type a matching stack check
 * and push helper. Every factory works the same way. A null LuaFunction yields a do-nothing
 * delegate of the right signature. Otherwise a per-type _Event wrapper is created around the
 * function, and optionally a self table, and one of its two methods is bound as the delegate. The
 * Check_ helpers ask TypeChecker whether the Lua stack slot at pos holds that delegate type, and
 * the Push_ helpers hand a delegate to ToLua.Push. Nothing here is cached between calls, so each
 * delegate's state lives in the wrapper created for it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using LuaInterface;
using Object = UnityEngine.Object;

public partial class DelegateFactory
{
	
	/// <summary>
	/// Builds an OnScreenResize delegate from func. flag picks whether the delegate is bound to the
	/// wrapper's Call or, with self stored, to CallWithSelf; self is ignored when flag is false.
	/// </summary>
	public UICamera.OnScreenResize UICamera_OnScreenResize(LuaFunction func,LuaTable self,bool flag)
	{
		// A null function still yields a delegate, so callers can invoke or combine the result
		// without checking for null. The empty body fits the parameterless void signature.
		if(func == null)
		{ 
		    UICamera.OnScreenResize fn = delegate(){return;};
		    return fn;
		}
		// With flag false the wrapper is built from func alone, and self is not passed on even if
		// it is non-null.
		if (!flag)
		{
			// Each call allocates a new wrapper, so two delegates made from the same func have
			// different targets and never compare equal. Detaching a handler with -= therefore
			// needs the very instance that was attached, not a freshly built one.
			UICamera_OnScreenResize_Event target = new UICamera_OnScreenResize_Event(func);
			UICamera.OnScreenResize d = target.Call;
			// Method group conversion binds d to this wrapper instance, so d.Method is the
			// wrapper's Call. That MethodInfo is written back into the wrapper's method field, so
			// the wrapper holds a reference to the method it is bound to.
			target.method = d.Method;
            return d;
		}
		else
		{
		    // With flag true, self is handed to the wrapper's constructor alongside func, and the
		    // delegate is bound to CallWithSelf rather than Call.
		    UICamera_OnScreenResize_Event target = new UICamera_OnScreenResize_Event(func,self);
			UICamera.OnScreenResize d = target.CallWithSelf;
			// Same bookkeeping as the other branch, so the method field always names whichever of
			// Call or CallWithSelf the returned delegate actually invokes.
			target.method = d.Method;
            return d;
		}
	}
	
	
	/// <summary>
	/// Returns TypeChecker's verdict on whether the value at stack index pos of Lua state L fits
	/// OnScreenResize. It only inspects the stack and builds no delegate.
	/// </summary>
	private bool Check_UICamera_OnScreenResize(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnScreenResize),L,pos);
	}
	
	/// <summary>
	/// Counterpart of the check above: it writes an existing delegate to the stack of L and leaves
	/// its representation to ToLua.Push.
	/// </summary>
	private void Push_UICamera_OnScreenResize(IntPtr L,UICamera.OnScreenResize o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnCustomInput takes the same three routes as OnScreenResize: a no-op for a null func, Call
	/// for flag false, and CallWithSelf with self for flag true.
	/// </summary>
	public UICamera.OnCustomInput UICamera_OnCustomInput(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.OnCustomInput fn = delegate(){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_OnCustomInput_Event target = new UICamera_OnCustomInput_Event(func);
			UICamera.OnCustomInput d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_OnCustomInput_Event target = new UICamera_OnCustomInput_Event(func,self);
			UICamera.OnCustomInput d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_OnCustomInput(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnCustomInput),L,pos);
	}
	
	private void Push_UICamera_OnCustomInput(IntPtr L,UICamera.OnCustomInput o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnSchemeChange is also parameterless and void, so its null fallback is the same empty
	/// anonymous method.
	/// </summary>
	public UICamera.OnSchemeChange UICamera_OnSchemeChange(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.OnSchemeChange fn = delegate(){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_OnSchemeChange_Event target = new UICamera_OnSchemeChange_Event(func);
			UICamera.OnSchemeChange d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_OnSchemeChange_Event target = new UICamera_OnSchemeChange_Event(func,self);
			UICamera.OnSchemeChange d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_OnSchemeChange(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.OnSchemeChange),L,pos);
	}
	
	private void Push_UICamera_OnSchemeChange(IntPtr L,UICamera.OnSchemeChange o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// First of the delegates that take a GameObject. The null fallback must declare param0 so the
	/// anonymous method matches VoidDelegate's signature, and it ignores the argument.
	/// </summary>
	public UICamera.VoidDelegate UICamera_VoidDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.VoidDelegate fn = delegate(UnityEngine.GameObject param0){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_VoidDelegate_Event target = new UICamera_VoidDelegate_Event(func);
			UICamera.VoidDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_VoidDelegate_Event target = new UICamera_VoidDelegate_Event(func,self);
			UICamera.VoidDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_VoidDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.VoidDelegate),L,pos);
	}
	
	private void Push_UICamera_VoidDelegate(IntPtr L,UICamera.VoidDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// BoolDelegate adds a bool after the GameObject. The fallback discards both, so with a null
	/// func every notification through this delegate does nothing.
	/// </summary>
	public UICamera.BoolDelegate UICamera_BoolDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.BoolDelegate fn = delegate(UnityEngine.GameObject param0,System.Boolean param1){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_BoolDelegate_Event target = new UICamera_BoolDelegate_Event(func);
			UICamera.BoolDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_BoolDelegate_Event target = new UICamera_BoolDelegate_Event(func,self);
			UICamera.BoolDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_BoolDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.BoolDelegate),L,pos);
	}
	
	private void Push_UICamera_BoolDelegate(IntPtr L,UICamera.BoolDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// FloatDelegate differs from BoolDelegate only in passing a float as the second argument. What
	/// the bound Call or CallWithSelf does with the arguments lies in the _Event class.
	/// </summary>
	public UICamera.FloatDelegate UICamera_FloatDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.FloatDelegate fn = delegate(UnityEngine.GameObject param0,System.Single param1){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_FloatDelegate_Event target = new UICamera_FloatDelegate_Event(func);
			UICamera.FloatDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_FloatDelegate_Event target = new UICamera_FloatDelegate_Event(func,self);
			UICamera.FloatDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_FloatDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.FloatDelegate),L,pos);
	}
	
	private void Push_UICamera_FloatDelegate(IntPtr L,UICamera.FloatDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// VectorDelegate's second argument is a Vector2, a struct, so it always carries a value and
	/// cannot be null.
	/// </summary>
	public UICamera.VectorDelegate UICamera_VectorDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.VectorDelegate fn = delegate(UnityEngine.GameObject param0,UnityEngine.Vector2 param1){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_VectorDelegate_Event target = new UICamera_VectorDelegate_Event(func);
			UICamera.VectorDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_VectorDelegate_Event target = new UICamera_VectorDelegate_Event(func,self);
			UICamera.VectorDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_VectorDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.VectorDelegate),L,pos);
	}
	
	private void Push_UICamera_VectorDelegate(IntPtr L,UICamera.VectorDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// ObjectDelegate takes two GameObjects. Either may be null when the delegate is invoked, and
	/// the fallback's empty body does not touch them.
	/// </summary>
	public UICamera.ObjectDelegate UICamera_ObjectDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.ObjectDelegate fn = delegate(UnityEngine.GameObject param0,UnityEngine.GameObject param1){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_ObjectDelegate_Event target = new UICamera_ObjectDelegate_Event(func);
			UICamera.ObjectDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_ObjectDelegate_Event target = new UICamera_ObjectDelegate_Event(func,self);
			UICamera.ObjectDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_ObjectDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.ObjectDelegate),L,pos);
	}
	
	private void Push_UICamera_ObjectDelegate(IntPtr L,UICamera.ObjectDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// KeyCodeDelegate pairs a GameObject with a KeyCode enum value. The fallback ignores both.
	/// </summary>
	public UICamera.KeyCodeDelegate UICamera_KeyCodeDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.KeyCodeDelegate fn = delegate(UnityEngine.GameObject param0,UnityEngine.KeyCode param1){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_KeyCodeDelegate_Event target = new UICamera_KeyCodeDelegate_Event(func);
			UICamera.KeyCodeDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_KeyCodeDelegate_Event target = new UICamera_KeyCodeDelegate_Event(func,self);
			UICamera.KeyCodeDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_KeyCodeDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.KeyCodeDelegate),L,pos);
	}
	
	private void Push_UICamera_KeyCodeDelegate(IntPtr L,UICamera.KeyCodeDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// MoveDelegate takes only a Vector2 and no GameObject, so its fallback declares a single
	/// parameter.
	/// </summary>
	public UICamera.MoveDelegate UICamera_MoveDelegate(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UICamera.MoveDelegate fn = delegate(UnityEngine.Vector2 param0){return;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_MoveDelegate_Event target = new UICamera_MoveDelegate_Event(func);
			UICamera.MoveDelegate d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_MoveDelegate_Event target = new UICamera_MoveDelegate_Event(func,self);
			UICamera.MoveDelegate d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_MoveDelegate(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.MoveDelegate),L,pos);
	}
	
	private void Push_UICamera_MoveDelegate(IntPtr L,UICamera.MoveDelegate o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// GetTouchCountCallback returns an int, so unlike the void types above, its null fallback must
	/// produce a value.
	/// </summary>
	public UICamera.GetTouchCountCallback UICamera_GetTouchCountCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // With no Lua function the reported count is 0. For example, a caller looping from 0
		    // up to the count runs no iterations.
		    UICamera.GetTouchCountCallback fn = delegate(){return 0;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_GetTouchCountCallback_Event target = new UICamera_GetTouchCountCallback_Event(func);
			UICamera.GetTouchCountCallback d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_GetTouchCountCallback_Event target = new UICamera_GetTouchCountCallback_Event(func,self);
			UICamera.GetTouchCountCallback d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_GetTouchCountCallback(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchCountCallback),L,pos);
	}
	
	private void Push_UICamera_GetTouchCountCallback(IntPtr L,UICamera.GetTouchCountCallback o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// GetTouchCallback maps an int argument to a reference-typed result.
	/// </summary>
	public UICamera.GetTouchCallback UICamera_GetTouchCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // The null fallback returns null for every index, so index 0 and index 5 both give
		    // null, and any caller reading the result must cope with null.
		    UICamera.GetTouchCallback fn = delegate(System.Int32 param0){return null;};
		    return fn;
		}
		if (!flag)
		{
			UICamera_GetTouchCallback_Event target = new UICamera_GetTouchCallback_Event(func);
			UICamera.GetTouchCallback d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UICamera_GetTouchCallback_Event target = new UICamera_GetTouchCallback_Event(func,self);
			UICamera.GetTouchCallback d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UICamera_GetTouchCallback(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UICamera.GetTouchCallback),L,pos);
	}
	
	private void Push_UICamera_GetTouchCallback(IntPtr L,UICamera.GetTouchCallback o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// UILabel.ModifierFunc takes a string and returns a reference-typed result.
	/// </summary>
	public UILabel.ModifierFunc UILabel_ModifierFunc(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // Without a function the fallback returns null rather than passing its input through.
		    // For input "abc" the result is null, not "abc".
		    UILabel.ModifierFunc fn = delegate(System.String param0){return null;};
		    return fn;
		}
		if (!flag)
		{
			UILabel_ModifierFunc_Event target = new UILabel_ModifierFunc_Event(func);
			UILabel.ModifierFunc d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UILabel_ModifierFunc_Event target = new UILabel_ModifierFunc_Event(func,self);
			UILabel.ModifierFunc d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UILabel_ModifierFunc(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UILabel.ModifierFunc),L,pos);
	}
	
	private void Push_UILabel_ModifierFunc(IntPtr L,UILabel.ModifierFunc o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnDimensionsChanged is parameterless and void like OnScreenResize, so the factory has the
	/// same shape.
	/// </summary>
	public UIWidget.OnDimensionsChanged UIWidget_OnDimensionsChanged(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UIWidget.OnDimensionsChanged fn = delegate(){return;};
		    return fn;
		}
		if (!flag)
		{
			UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func);
			UIWidget.OnDimensionsChanged d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIWidget_OnDimensionsChanged_Event target = new UIWidget_OnDimensionsChanged_Event(func,self);
			UIWidget.OnDimensionsChanged d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UIWidget_OnDimensionsChanged(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIWidget.OnDimensionsChanged),L,pos);
	}
	
	private void Push_UIWidget_OnDimensionsChanged(IntPtr L,UIWidget.OnDimensionsChanged o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnPostFillCallback has five parameters: the widget, an int, and lists of Vector3, Vector2
	/// and Color.
	/// </summary>
	public UIWidget.OnPostFillCallback UIWidget_OnPostFillCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // The fallback leaves all three lists as they are, so with a null func nothing is
		    // added to them or changed in them.
		    UIWidget.OnPostFillCallback fn = delegate(UIWidget param0,System.Int32 param1,System.Collections.Generic.List<UnityEngine.Vector3> param2,System.Collections.Generic.List<UnityEngine.Vector2> param3,System.Collections.Generic.List<UnityEngine.Color> param4){return;};
		    return fn;
		}
		if (!flag)
		{
			UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func);
			UIWidget.OnPostFillCallback d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIWidget_OnPostFillCallback_Event target = new UIWidget_OnPostFillCallback_Event(func,self);
			UIWidget.OnPostFillCallback d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UIWidget_OnPostFillCallback(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIWidget.OnPostFillCallback),L,pos);
	}
	
	private void Push_UIWidget_OnPostFillCallback(IntPtr L,UIWidget.OnPostFillCallback o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnRenderCallback is given a Material, and the fallback does nothing with it.
	/// </summary>
	public UIDrawCall.OnRenderCallback UIDrawCall_OnRenderCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UIDrawCall.OnRenderCallback fn = delegate(UnityEngine.Material param0){return;};
		    return fn;
		}
		if (!flag)
		{
			UIDrawCall_OnRenderCallback_Event target = new UIDrawCall_OnRenderCallback_Event(func);
			UIDrawCall.OnRenderCallback d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIDrawCall_OnRenderCallback_Event target = new UIDrawCall_OnRenderCallback_Event(func,self);
			UIDrawCall.OnRenderCallback d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UIDrawCall_OnRenderCallback(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIDrawCall.OnRenderCallback),L,pos);
	}
	
	private void Push_UIDrawCall_OnRenderCallback(IntPtr L,UIDrawCall.OnRenderCallback o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// HitCheck answers a bool for a Vector3 point.
	/// </summary>
	public UIWidget.HitCheck UIWidget_HitCheck(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // The null fallback answers false for every point, so (0,0,0) and any other position
		    // give the same result.
		    UIWidget.HitCheck fn = delegate(UnityEngine.Vector3 param0){return false;};
		    return fn;
		}
		if (!flag)
		{
			UIWidget_HitCheck_Event target = new UIWidget_HitCheck_Event(func);
			UIWidget.HitCheck d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIWidget_HitCheck_Event target = new UIWidget_HitCheck_Event(func,self);
			UIWidget.HitCheck d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UIWidget_HitCheck(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIWidget.HitCheck),L,pos);
	}
	
	private void Push_UIWidget_HitCheck(IntPtr L,UIWidget.HitCheck o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnGetBMSymbolCallBack maps a string to a reference-typed result, and its null fallback
	/// returns null for any string.
	/// </summary>
	public NGUIText.OnGetBMSymbolCallBack NGUIText_OnGetBMSymbolCallBack(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    NGUIText.OnGetBMSymbolCallBack fn = delegate(System.String param0){return null;};
		    return fn;
		}
		if (!flag)
		{
			NGUIText_OnGetBMSymbolCallBack_Event target = new NGUIText_OnGetBMSymbolCallBack_Event(func);
			NGUIText.OnGetBMSymbolCallBack d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    NGUIText_OnGetBMSymbolCallBack_Event target = new NGUIText_OnGetBMSymbolCallBack_Event(func,self);
			NGUIText.OnGetBMSymbolCallBack d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_NGUIText_OnGetBMSymbolCallBack(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(NGUIText.OnGetBMSymbolCallBack),L,pos);
	}
	
	private void Push_NGUIText_OnGetBMSymbolCallBack(IntPtr L,NGUIText.OnGetBMSymbolCallBack o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnExcuteBMSymbolCallBack passes a GameObject together with a string array and a Vector2
	/// array.
	/// </summary>
	public NGUIText.OnExcuteBMSymbolCallBack NGUIText_OnExcuteBMSymbolCallBack(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    // The fallback ignores all three arguments, so with a null func the arrays' contents
		    // are left unchanged.
		    NGUIText.OnExcuteBMSymbolCallBack fn = delegate(UnityEngine.GameObject param0,System.String[] param1,UnityEngine.Vector2[] param2){return;};
		    return fn;
		}
		if (!flag)
		{
			NGUIText_OnExcuteBMSymbolCallBack_Event target = new NGUIText_OnExcuteBMSymbolCallBack_Event(func);
			NGUIText.OnExcuteBMSymbolCallBack d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    NGUIText_OnExcuteBMSymbolCallBack_Event target = new NGUIText_OnExcuteBMSymbolCallBack_Event(func,self);
			NGUIText.OnExcuteBMSymbolCallBack d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_NGUIText_OnExcuteBMSymbolCallBack(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(NGUIText.OnExcuteBMSymbolCallBack),L,pos);
	}
	
	private void Push_NGUIText_OnExcuteBMSymbolCallBack(IntPtr L,NGUIText.OnExcuteBMSymbolCallBack o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnGeometryUpdated is parameterless and void, so the null case again returns an empty
	/// anonymous method.
	/// </summary>
	public UIPanel.OnGeometryUpdated UIPanel_OnGeometryUpdated(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UIPanel.OnGeometryUpdated fn = delegate(){return;};
		    return fn;
		}
		if (!flag)
		{
			UIPanel_OnGeometryUpdated_Event target = new UIPanel_OnGeometryUpdated_Event(func);
			UIPanel.OnGeometryUpdated d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIPanel_OnGeometryUpdated_Event target = new UIPanel_OnGeometryUpdated_Event(func,self);
			UIPanel.OnGeometryUpdated d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	private bool Check_UIPanel_OnGeometryUpdated(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnGeometryUpdated),L,pos);
	}
	
	private void Push_UIPanel_OnGeometryUpdated(IntPtr L,UIPanel.OnGeometryUpdated o)
	{
		ToLua.Push(L,o);
	}

	/// <summary>
	/// OnClippingMoved passes a UIPanel as its only argument, and the fallback ignores it.
	/// </summary>
	public UIPanel.OnClippingMoved UIPanel_OnClippingMoved(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{ 
		    UIPanel.OnClippingMoved fn = delegate(UIPanel param0){return;};
		    return fn;
		}
		if (!flag)
		{
			UIPanel_OnClippingMoved_Event target = new UIPanel_OnClippingMoved_Event(func);
			UIPanel.OnClippingMoved d = target.Call;
			target.method = d.Method;
            return d;
		}
		else
		{
		    UIPanel_OnClippingMoved_Event target = new UIPanel_OnClippingMoved_Event(func,self);
			UIPanel.OnClippingMoved d = target.CallWithSelf;
			target.method = d.Method;
            return d;
		}
	}
	
	
	/// <summary>
	/// As with every Check_ helper, the typeof here names the same delegate type the paired factory
	/// returns and the paired Push_ accepts, so all three agree on one type.
	/// </summary>
	private bool Check_UIPanel_OnClippingMoved(IntPtr L,int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnClippingMoved),L,pos);
	}
	
	private void Push_UIPanel_OnClippingMoved(IntPtr L,UIPanel.OnClippingMoved o)
	{
		ToLua.Push(L,o);
	}

}
