/*
 * Builds C# delegates for UI event and callback types out of Lua functions, and tests or pushes
 * those delegate types on the Lua stack. Every factory method takes a LuaFunction, a LuaTable and
 * a flag, and makes one of three choices. A null function gives an inert stub that returns the
 * delegate's default result. A false flag binds the wrapper's Call to a wrapper holding only the
 * function. A true flag binds CallWithSelf to a wrapper that also holds the table. The Check_
 * methods test one stack slot against one delegate type through TypeChecker, and the Push_ methods
 * pass a delegate to ToLua.Push as a plain Delegate.
 */
using System;
using LuaInterface;
using UnityEngine;

public partial class DelegateFactory
{
	/// <summary>
	/// Builds an OnCreateMaterial from Lua. Every call creates a new wrapper and a new delegate, so
	/// two calls with the same function give delegates that are not equal. A delegate from one call
	/// therefore cannot remove a delegate from another call out of an invocation list.
	/// </summary>
	public UIPanel.OnCreateMaterial UIPanel_OnCreateMaterial(LuaFunction func, LuaTable self, bool flag)
	{
		// A null function is not an error. It yields a stub that returns null, so the caller still
		// gets a delegate it can invoke instead of a null reference.
		if (func == null)
		{
			// An anonymous method with no parameter list converts to any delegate type without out
			// parameters. This stub therefore takes whatever arguments OnCreateMaterial declares
			// and ignores them.
			UIPanel.OnCreateMaterial minstance = delegate
			{
				return null;
			};
			return minstance;
		}
		// When flag is false the Lua function is called without a self table. In that case self is
		// ignored, even if it is non-null.
		if (!flag)
		{
			DelegateFactory.UIPanel_OnCreateMaterial_Event target = new DelegateFactory.UIPanel_OnCreateMaterial_Event(func);
			// Binding the method group target.Call makes target the delegate's Target. The
			// wrapper, and through it func, stays reachable for as long as the delegate is
			// referenced.
			UIPanel.OnCreateMaterial minstance = target.Call;
			// Method is read from the finished delegate, so this assignment has to come after the
			// delegate is created. It stores the MethodInfo of Call on the wrapper.
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			// When flag is true, self is kept alongside func so that CallWithSelf can pass it.
			// Nothing here checks self, so a null table is passed through unchanged.
			DelegateFactory.UIPanel_OnCreateMaterial_Event target = new DelegateFactory.UIPanel_OnCreateMaterial_Event(func, self);
			UIPanel.OnCreateMaterial minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Returns whether the Lua value at stack index pos is acceptable as an OnCreateMaterial. The
	/// actual test is done by TypeChecker.
	/// </summary>
	bool Check_UIPanel_OnCreateMaterial(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIPanel.OnCreateMaterial), L, pos);
	}

	/// <summary>
	/// The as cast chooses ToLua's general Delegate overload of Push instead of a type-specific
	/// one. A null o stays null through the cast.
	/// </summary>
	void Push_UIPanel_OnCreateMaterial(IntPtr L, UIPanel.OnCreateMaterial o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Follows the same three-way choice as UIPanel_OnCreateMaterial: a stub for a null function,
	/// plain Call when flag is false, and CallWithSelf with the table when flag is true.
	/// </summary>
	public UIDrawCall.OnCreateDrawCall UIDrawCall_OnCreateDrawCall(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// This stub names its three parameters explicitly, but its body is empty, so invoking
			// it has no effect.
			UIDrawCall.OnCreateDrawCall minstance = delegate(UIDrawCall param0, MeshFilter param1, MeshRenderer param2)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIDrawCall_OnCreateDrawCall_Event target = new DelegateFactory.UIDrawCall_OnCreateDrawCall_Event(func);
			UIDrawCall.OnCreateDrawCall minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIDrawCall_OnCreateDrawCall_Event target = new DelegateFactory.UIDrawCall_OnCreateDrawCall_Event(func, self);
			UIDrawCall.OnCreateDrawCall minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the stack slot at pos against OnCreateDrawCall, not against any other delegate with a
	/// similar signature.
	/// </summary>
	bool Check_UIDrawCall_OnCreateDrawCall(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIDrawCall.OnCreateDrawCall), L, pos);
	}

	void Push_UIDrawCall_OnCreateDrawCall(IntPtr L, UIDrawCall.OnCreateDrawCall o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an OnDragNotification. With no Lua function it returns a stub that does nothing when
	/// raised.
	/// </summary>
	public UIScrollView.OnDragNotification UIScrollView_OnDragNotification(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIScrollView.OnDragNotification minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIScrollView_OnDragNotification_Event target = new DelegateFactory.UIScrollView_OnDragNotification_Event(func);
			UIScrollView.OnDragNotification minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIScrollView_OnDragNotification_Event target = new DelegateFactory.UIScrollView_OnDragNotification_Event(func, self);
			UIScrollView.OnDragNotification minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Matches the Lua value at pos against OnDragNotification through TypeChecker.
	/// </summary>
	bool Check_UIScrollView_OnDragNotification(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIScrollView.OnDragNotification), L, pos);
	}

	void Push_UIScrollView_OnDragNotification(IntPtr L, UIScrollView.OnDragNotification o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an OnDragFinished for UIProgressBar. The three paths are the same as in the other
	/// factories in this class.
	/// </summary>
	public UIProgressBar.OnDragFinished UIProgressBar_OnDragFinished(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIProgressBar.OnDragFinished minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIProgressBar_OnDragFinished_Event target = new DelegateFactory.UIProgressBar_OnDragFinished_Event(func);
			UIProgressBar.OnDragFinished minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIProgressBar_OnDragFinished_Event target = new DelegateFactory.UIProgressBar_OnDragFinished_Event(func, self);
			UIProgressBar.OnDragFinished minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	bool Check_UIProgressBar_OnDragFinished(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIProgressBar.OnDragFinished), L, pos);
	}

	void Push_UIProgressBar_OnDragFinished(IntPtr L, UIProgressBar.OnDragFinished o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a UIGrid.OnReposition. It is a separate delegate type from UITable.OnReposition
	/// further down, so a delegate made here cannot be assigned where the other is expected.
	/// </summary>
	public UIGrid.OnReposition UIGrid_OnReposition(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIGrid.OnReposition minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIGrid_OnReposition_Event target = new DelegateFactory.UIGrid_OnReposition_Event(func);
			UIGrid.OnReposition minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIGrid_OnReposition_Event target = new DelegateFactory.UIGrid_OnReposition_Event(func, self);
			UIGrid.OnReposition minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// The slot at pos is checked against UIGrid.OnReposition only.
	/// </summary>
	bool Check_UIGrid_OnReposition(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIGrid.OnReposition), L, pos);
	}

	void Push_UIGrid_OnReposition(IntPtr L, UIGrid.OnReposition o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a Comparison of Transforms, usable as a sort comparer that is backed by Lua.
	/// </summary>
	public Comparison<Transform> System_Comparison_UnityEngine_Transform(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Comparison<Transform> minstance = delegate
			{
				// Returning 0 reports every pair of transforms as equal, so the stub imposes no
				// order. An unstable sort such as List<T>.Sort may still reorder elements that
				// compare equal.
				return 0;
			};
			return minstance;
		}

		if (!flag)
		{
			// Under the Comparison contract, the result delivered through Call is read as
			// negative, zero or positive for less than, equal or greater than.
			DelegateFactory.System_Comparison_UnityEngine_Transform_Event target = new DelegateFactory.System_Comparison_UnityEngine_Transform_Event(func);
			Comparison<Transform> minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.System_Comparison_UnityEngine_Transform_Event target = new DelegateFactory.System_Comparison_UnityEngine_Transform_Event(func, self);
			Comparison<Transform> minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Checks the slot against the closed generic type Comparison&lt;Transform&gt;. A Comparison
	/// over another element type is a different type.
	/// </summary>
	bool Check_System_Comparison_UnityEngine_Transform(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Comparison<Transform>), L, pos);
	}

	void Push_System_Comparison_UnityEngine_Transform(IntPtr L, Comparison<Transform> o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a UITable.OnReposition. It is distinct from the UIGrid delegate of the same short
	/// name.
	/// </summary>
	public UITable.OnReposition UITable_OnReposition(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UITable.OnReposition minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UITable_OnReposition_Event target = new DelegateFactory.UITable_OnReposition_Event(func);
			UITable.OnReposition minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UITable_OnReposition_Event target = new DelegateFactory.UITable_OnReposition_Event(func, self);
			UITable.OnReposition minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the stack slot against UITable.OnReposition.
	/// </summary>
	bool Check_UITable_OnReposition(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UITable.OnReposition), L, pos);
	}

	void Push_UITable_OnReposition(IntPtr L, UITable.OnReposition o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a UIToggle.Validate, which returns a bool.
	/// </summary>
	public UIToggle.Validate UIToggle_Validate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIToggle.Validate minstance = delegate
			{
				// With no Lua function the stub answers false on every call.
				return false;
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIToggle_Validate_Event target = new DelegateFactory.UIToggle_Validate_Event(func);
			UIToggle.Validate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIToggle_Validate_Event target = new DelegateFactory.UIToggle_Validate_Event(func, self);
			UIToggle.Validate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// TypeChecker decides whether the value at pos fits UIToggle.Validate.
	/// </summary>
	bool Check_UIToggle_Validate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIToggle.Validate), L, pos);
	}

	void Push_UIToggle_Validate(IntPtr L, UIToggle.Validate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a VoidDelegate, whose only argument is a GameObject. The Lua function receives it,
	/// plus self on the flag path.
	/// </summary>
	public UIEventListener.VoidDelegate UIEventListener_VoidDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Parameters are spelled out here, and the empty body ignores the GameObject.
			UIEventListener.VoidDelegate minstance = delegate(GameObject param0)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_VoidDelegate_Event target = new DelegateFactory.UIEventListener_VoidDelegate_Event(func);
			UIEventListener.VoidDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_VoidDelegate_Event target = new DelegateFactory.UIEventListener_VoidDelegate_Event(func, self);
			UIEventListener.VoidDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	bool Check_UIEventListener_VoidDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.VoidDelegate), L, pos);
	}

	void Push_UIEventListener_VoidDelegate(IntPtr L, UIEventListener.VoidDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a BoolDelegate taking a GameObject and a bool with no result. RBoolDelegate below has
	/// the same parameters but returns a bool.
	/// </summary>
	public UIEventListener.BoolDelegate UIEventListener_BoolDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.BoolDelegate minstance = delegate(GameObject param0, bool param1)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_BoolDelegate_Event target = new DelegateFactory.UIEventListener_BoolDelegate_Event(func);
			UIEventListener.BoolDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_BoolDelegate_Event target = new DelegateFactory.UIEventListener_BoolDelegate_Event(func, self);
			UIEventListener.BoolDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// The slot at pos is tested against BoolDelegate only.
	/// </summary>
	bool Check_UIEventListener_BoolDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.BoolDelegate), L, pos);
	}

	void Push_UIEventListener_BoolDelegate(IntPtr L, UIEventListener.BoolDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a FloatDelegate taking a GameObject and a float.
	/// </summary>
	public UIEventListener.FloatDelegate UIEventListener_FloatDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.FloatDelegate minstance = delegate(GameObject param0, float param1)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_FloatDelegate_Event target = new DelegateFactory.UIEventListener_FloatDelegate_Event(func);
			UIEventListener.FloatDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_FloatDelegate_Event target = new DelegateFactory.UIEventListener_FloatDelegate_Event(func, self);
			UIEventListener.FloatDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the Lua value at pos against FloatDelegate.
	/// </summary>
	bool Check_UIEventListener_FloatDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.FloatDelegate), L, pos);
	}

	void Push_UIEventListener_FloatDelegate(IntPtr L, UIEventListener.FloatDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a VectorDelegate. Its second argument is a Vector2, not a Vector3.
	/// </summary>
	public UIEventListener.VectorDelegate UIEventListener_VectorDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.VectorDelegate minstance = delegate(GameObject param0, Vector2 param1)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_VectorDelegate_Event target = new DelegateFactory.UIEventListener_VectorDelegate_Event(func);
			UIEventListener.VectorDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_VectorDelegate_Event target = new DelegateFactory.UIEventListener_VectorDelegate_Event(func, self);
			UIEventListener.VectorDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// TypeChecker decides whether pos holds something usable as a VectorDelegate.
	/// </summary>
	bool Check_UIEventListener_VectorDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.VectorDelegate), L, pos);
	}

	void Push_UIEventListener_VectorDelegate(IntPtr L, UIEventListener.VectorDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an ObjectDelegate taking two GameObjects.
	/// </summary>
	public UIEventListener.ObjectDelegate UIEventListener_ObjectDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.ObjectDelegate minstance = delegate(GameObject param0, GameObject param1)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_ObjectDelegate_Event target = new DelegateFactory.UIEventListener_ObjectDelegate_Event(func);
			UIEventListener.ObjectDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_ObjectDelegate_Event target = new DelegateFactory.UIEventListener_ObjectDelegate_Event(func, self);
			UIEventListener.ObjectDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the slot at pos against ObjectDelegate.
	/// </summary>
	bool Check_UIEventListener_ObjectDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.ObjectDelegate), L, pos);
	}

	void Push_UIEventListener_ObjectDelegate(IntPtr L, UIEventListener.ObjectDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a KeyCodeDelegate taking a GameObject and a UnityEngine KeyCode.
	/// </summary>
	public UIEventListener.KeyCodeDelegate UIEventListener_KeyCodeDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.KeyCodeDelegate minstance = delegate(GameObject param0, KeyCode param1)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_KeyCodeDelegate_Event target = new DelegateFactory.UIEventListener_KeyCodeDelegate_Event(func);
			UIEventListener.KeyCodeDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_KeyCodeDelegate_Event target = new DelegateFactory.UIEventListener_KeyCodeDelegate_Event(func, self);
			UIEventListener.KeyCodeDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// The value at pos is checked against KeyCodeDelegate.
	/// </summary>
	bool Check_UIEventListener_KeyCodeDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.KeyCodeDelegate), L, pos);
	}

	void Push_UIEventListener_KeyCodeDelegate(IntPtr L, UIEventListener.KeyCodeDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an RBoolDelegate. It returns a bool, so its stub has to produce a value, unlike the
	/// BoolDelegate stub.
	/// </summary>
	public UIEventListener.RBoolDelegate UIEventListener_RBoolDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIEventListener.RBoolDelegate minstance = delegate(GameObject param0, bool param1)
			{
				// The stub returns false whatever bool it is given.
				return false;
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIEventListener_RBoolDelegate_Event target = new DelegateFactory.UIEventListener_RBoolDelegate_Event(func);
			UIEventListener.RBoolDelegate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIEventListener_RBoolDelegate_Event target = new DelegateFactory.UIEventListener_RBoolDelegate_Event(func, self);
			UIEventListener.RBoolDelegate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the slot at pos against RBoolDelegate.
	/// </summary>
	bool Check_UIEventListener_RBoolDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIEventListener.RBoolDelegate), L, pos);
	}

	void Push_UIEventListener_RBoolDelegate(IntPtr L, UIEventListener.RBoolDelegate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a UIInput.OnValidate, which returns a char.
	/// </summary>
	public UIInput.OnValidate UIInput_OnValidate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIInput.OnValidate minstance = delegate
			{
				// '\0' is the default value of char, and the stub returns it for every input.
				return '\0';
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIInput_OnValidate_Event target = new DelegateFactory.UIInput_OnValidate_Event(func);
			UIInput.OnValidate minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIInput_OnValidate_Event target = new DelegateFactory.UIInput_OnValidate_Event(func, self);
			UIInput.OnValidate minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// The Lua value at pos is matched against UIInput.OnValidate.
	/// </summary>
	bool Check_UIInput_OnValidate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIInput.OnValidate), L, pos);
	}

	void Push_UIInput_OnValidate(IntPtr L, UIInput.OnValidate o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an EventDelegate.Callback. With no function, the stub does nothing when invoked.
	/// </summary>
	public EventDelegate.Callback EventDelegate_Callback(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			EventDelegate.Callback minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.EventDelegate_Callback_Event target = new DelegateFactory.EventDelegate_Callback_Event(func);
			EventDelegate.Callback minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.EventDelegate_Callback_Event target = new DelegateFactory.EventDelegate_Callback_Event(func, self);
			EventDelegate.Callback minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the value at pos against EventDelegate.Callback.
	/// </summary>
	bool Check_EventDelegate_Callback(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(EventDelegate.Callback), L, pos);
	}

	void Push_EventDelegate_Callback(IntPtr L, EventDelegate.Callback o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an OnInitializeItem taking a GameObject and two ints. The Lua function receives all
	/// three, in that order.
	/// </summary>
	public UIWrapContent.OnInitializeItem UIWrapContent_OnInitializeItem(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			UIWrapContent.OnInitializeItem minstance = delegate(GameObject param0, int param1, int param2)
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.UIWrapContent_OnInitializeItem_Event target = new DelegateFactory.UIWrapContent_OnInitializeItem_Event(func);
			UIWrapContent.OnInitializeItem minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.UIWrapContent_OnInitializeItem_Event target = new DelegateFactory.UIWrapContent_OnInitializeItem_Event(func, self);
			UIWrapContent.OnInitializeItem minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Checks the slot at pos against UIWrapContent.OnInitializeItem.
	/// </summary>
	bool Check_UIWrapContent_OnInitializeItem(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UIWrapContent.OnInitializeItem), L, pos);
	}

	void Push_UIWrapContent_OnInitializeItem(IntPtr L, UIWrapContent.OnInitializeItem o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a SpringPosition.OnFinished. It is a separate type from SpringPanel.OnFinished below,
	/// and neither converts implicitly to the other.
	/// </summary>
	public SpringPosition.OnFinished SpringPosition_OnFinished(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			SpringPosition.OnFinished minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.SpringPosition_OnFinished_Event target = new DelegateFactory.SpringPosition_OnFinished_Event(func);
			SpringPosition.OnFinished minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.SpringPosition_OnFinished_Event target = new DelegateFactory.SpringPosition_OnFinished_Event(func, self);
			SpringPosition.OnFinished minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the Lua value at pos against SpringPosition.OnFinished.
	/// </summary>
	bool Check_SpringPosition_OnFinished(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(SpringPosition.OnFinished), L, pos);
	}

	void Push_SpringPosition_OnFinished(IntPtr L, SpringPosition.OnFinished o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a SpringPanel.OnFinished using the same three paths as the other factories.
	/// </summary>
	public SpringPanel.OnFinished SpringPanel_OnFinished(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			SpringPanel.OnFinished minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.SpringPanel_OnFinished_Event target = new DelegateFactory.SpringPanel_OnFinished_Event(func);
			SpringPanel.OnFinished minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.SpringPanel_OnFinished_Event target = new DelegateFactory.SpringPanel_OnFinished_Event(func, self);
			SpringPanel.OnFinished minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// The slot at pos is checked against SpringPanel.OnFinished.
	/// </summary>
	bool Check_SpringPanel_OnFinished(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(SpringPanel.OnFinished), L, pos);
	}

	void Push_SpringPanel_OnFinished(IntPtr L, SpringPanel.OnFinished o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds a Predicate over EventDelegate.
	/// </summary>
	public Predicate<EventDelegate> System_Predicate_EventDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Predicate<EventDelegate> minstance = delegate(EventDelegate param0)
			{
				// False means no match. For example, List<T>.Find then yields null and RemoveAll
				// removes nothing.
				return false;
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.System_Predicate_EventDelegate_Event target = new DelegateFactory.System_Predicate_EventDelegate_Event(func);
			Predicate<EventDelegate> minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.System_Predicate_EventDelegate_Event target = new DelegateFactory.System_Predicate_EventDelegate_Event(func, self);
			Predicate<EventDelegate> minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Tests the slot at pos against Predicate&lt;EventDelegate&gt;.
	/// </summary>
	bool Check_System_Predicate_EventDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Predicate<EventDelegate>), L, pos);
	}

	void Push_System_Predicate_EventDelegate(IntPtr L, Predicate<EventDelegate> o)
	{
		ToLua.Push(L, (o as Delegate));
	}

	/// <summary>
	/// Builds an Action taking an EventDelegate. The stub ignores its argument.
	/// </summary>
	public Action<EventDelegate> System_Action_EventDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			Action<EventDelegate> minstance = delegate
			{
			};
			return minstance;
		}

		if (!flag)
		{
			DelegateFactory.System_Action_EventDelegate_Event target = new DelegateFactory.System_Action_EventDelegate_Event(func);
			Action<EventDelegate> minstance = target.Call;
			target.method = minstance.Method;
			return minstance;
		}
		else
		{
			DelegateFactory.System_Action_EventDelegate_Event target = new DelegateFactory.System_Action_EventDelegate_Event(func, self);
			Action<EventDelegate> minstance = target.CallWithSelf;
			target.method = minstance.Method;
			return minstance;
		}
	}

	/// <summary>
	/// Checks the value at pos against the closed type Action&lt;EventDelegate&gt; through
	/// TypeChecker.
	/// </summary>
	bool Check_System_Action_EventDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Action<EventDelegate>), L, pos);
	}
}
