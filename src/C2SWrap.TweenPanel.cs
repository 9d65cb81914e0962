/*
 * Exposes a group of static C2S helpers to Lua scripts through ToLua callbacks, covering tweeners,
 * panel centering and offsets, colliders, a render texture, font textures and widget colours. Each
 * callback reads how many arguments Lua pushed and picks a C2S overload from that count. Where two
 * overloads share a count, it also uses runtime type checks. It then converts each stack slot to
 * its C# type, calls C2S and pushes any result back. The int it returns is the number of results
 * left on the Lua stack: 1 when C2S produces a value, 0 when it returns nothing.
 */
using System;
using LuaInterface;
using UnityEngine;

public partial class C2SWrap {
	/// <summary>
	/// The attribute lets native Lua code call this static method under ahead-of-time compilation,
	/// and the same applies to every callback here. Tweener returns a UITweener for a target given
	/// as a GameObject or a Component, with one to seven arguments whose later slots are typed int,
	/// object, object, float, float, bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Tweener(IntPtr L) {
		try {
			// lua_gettop counts every argument, an explicit nil included, so a Lua call
			// Tweener(go, nil) takes the two-argument branches.
			int count = LuaDLL.lua_gettop(L);

			// CheckTypes tests slots from the given index onward without raising an error, so a
			// mismatch just moves on to the next branch. If one value could pass two checks with
			// the same count, the earlier branch wins.
			if (count == 1 && TypeChecker.CheckTypes<GameObject>(L, 1)) {
				// The unchecked ToObject read is enough here because CheckTypes has already
				// accepted this slot as a GameObject.
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				UITweener o = C2S.Tweener(arg0);
				ToLua.Push(L, o);
				// Returning 1 tells Lua that one value, the tweener just pushed, is the result of
				// the call.
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<Component>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				UITweener o = C2S.Tweener(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<GameObject, int>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				// Lua numbers are doubles, and the cast truncates toward zero, so 2.9 becomes 2
				// and -2.9 becomes -2.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				UITweener o = C2S.Tweener(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Component, int>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				UITweener o = C2S.Tweener(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Component, int, object>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				// ToVarObject converts whatever Lua value sits in slot 3 into a C# object, so the
				// object-typed slots carry values through without a specific conversion.
				object arg2 = ToLua.ToVarObject(L, 3);
				UITweener o = C2S.Tweener(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<GameObject, int, object>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				UITweener o = C2S.Tweener(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Component, int, object, object>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<GameObject, int, object, object>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<Component, int, object, object, float>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				// Narrowing the double to float can lose precision; for example, 0.1 is stored as
				// the nearest float value.
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5 && TypeChecker.CheckTypes<GameObject, int, object, object, float>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<GameObject, int, object, object, float, float>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				float arg5 = (float)LuaDLL.lua_tonumber(L, 6);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 6 && TypeChecker.CheckTypes<Component, int, object, object, float, float>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				float arg5 = (float)LuaDLL.lua_tonumber(L, 6);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4, arg5);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<GameObject, int, object, object, float, float, bool>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				float arg5 = (float)LuaDLL.lua_tonumber(L, 6);
				// lua_toboolean follows Lua truthiness: only nil and false read as false, so a 0
				// passed in this slot reads as true.
				bool arg6 = LuaDLL.lua_toboolean(L, 7);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 7 && TypeChecker.CheckTypes<Component, int, object, object, float, float, bool>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				float arg5 = (float)LuaDLL.lua_tonumber(L, 6);
				bool arg6 = LuaDLL.lua_toboolean(L, 7);
				UITweener o = C2S.Tweener(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				ToLua.Push(L, o);
				return 1;
			}
			// Reached only when no count-and-type branch matched, for example with eight arguments
			// or a string in slot 1. The Lua caller then receives an error carrying this message.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Tweener");
		}
		catch (Exception e) {
			// Converts a C# exception thrown by a conversion or by C2S into a Lua error, so it
			// does not propagate through the native Lua call frame.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards a UIPanel, a GameObject or Component target, up to two bools and an optional
	/// CAction to C2S.CenterOn, and returns nothing to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CenterOn(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Type checks begin at slot 2, so the panel in slot 1 plays no part in choosing a
			// branch. CheckObject validates it afterwards and raises a Lua argument error instead
			// of falling through to the invalid-arguments message.
			if (count == 2 && TypeChecker.CheckTypes<GameObject>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.ToObject(L, 2);
				C2S.CenterOn(arg0, arg1);
				// Returning 0 means the Lua call yields no results.
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Component>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Component arg1 = (Component)ToLua.ToObject(L, 2);
				C2S.CenterOn(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Component, bool>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Component arg1 = (Component)ToLua.ToObject(L, 2);
				// Any value that passed the bool check is read here as a Lua truth value.
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.CenterOn(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<GameObject, bool>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.CenterOn(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Component, bool, bool>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Component arg1 = (Component)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.CenterOn(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<GameObject, bool, bool>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.CenterOn(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<GameObject, bool, bool, CAction>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				// The unchecked ToObject read relies on the CheckTypes test above having accepted
				// slot 5 as a CAction.
				CAction arg4 = (CAction)ToLua.ToObject(L, 5);
				C2S.CenterOn(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<Component, bool, bool, CAction>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Component arg1 = (Component)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				CAction arg4 = (CAction)ToLua.ToObject(L, 5);
				C2S.CenterOn(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			// Reached for counts outside 2 to 5, or when the target or flags fail both type
			// patterns for their count.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CenterOn");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Unlike the wrappers above, this one chooses a branch by argument count alone, from 2 to 6.
	/// Each longer form appends one parameter in a fixed order: panel, GameObject, pivot, CAction,
	/// bool, bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int KeepToTheSide(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			if (count == 2) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				// Every slot is read with a checking call, so a wrong type raises a Lua argument
				// error at that slot rather than trying another branch.
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				C2S.KeepToTheSide(arg0, arg1);
				return 0;
			}
			else if (count == 3) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				// The pivot in slot 3 must convert to a UIWidget.Pivot, or CheckObject raises an
				// error.
				UIWidget.Pivot arg2 = (UIWidget.Pivot)ToLua.CheckObject(L, 3, typeof(UIWidget.Pivot));
				C2S.KeepToTheSide(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				UIWidget.Pivot arg2 = (UIWidget.Pivot)ToLua.CheckObject(L, 3, typeof(UIWidget.Pivot));
				// CheckDelegate obtains a CAction from slot 4 through ToLua's delegate conversion
				// and raises an error if the value cannot be one.
				CAction arg3 = (CAction)ToLua.CheckDelegate<CAction>(L, 4);
				C2S.KeepToTheSide(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				UIWidget.Pivot arg2 = (UIWidget.Pivot)ToLua.CheckObject(L, 3, typeof(UIWidget.Pivot));
				CAction arg3 = (CAction)ToLua.CheckDelegate<CAction>(L, 4);
				// luaL_checkboolean validates slot 5 as a boolean instead of applying the plain
				// truthiness read used by Tweener and CenterOn.
				bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
				C2S.KeepToTheSide(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				UIWidget.Pivot arg2 = (UIWidget.Pivot)ToLua.CheckObject(L, 3, typeof(UIWidget.Pivot));
				CAction arg3 = (CAction)ToLua.CheckDelegate<CAction>(L, 4);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
				bool arg5 = LuaDLL.luaL_checkboolean(L, 6);
				C2S.KeepToTheSide(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			// Reached when fewer than two or more than six arguments were passed.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.KeepToTheSide");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns a Vector3 from C2S.CalculateOffset for a panel and one of several inputs: a
	/// GameObject; a pair of Vector2 values; a GameObject and an int; or the Vector2 pair with a
	/// pivot and an optional bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateOffset(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			// Only one overload takes two arguments, so no type test is made, and the checked
			// reads do the validation.
			if (count == 2) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.CheckObject(L, 2, typeof(GameObject));
				Vector3 o = C2S.CalculateOffset(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Vector2, Vector2>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Vector2 arg1 = ToLua.ToVector2(L, 2);
				Vector2 arg2 = ToLua.ToVector2(L, 3);
				Vector3 o = C2S.CalculateOffset(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			
			else if (count == 3 && TypeChecker.CheckTypes<GameObject, int>(L, 2)) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				GameObject arg1 = (GameObject)ToLua.ToObject(L, 2);
				// Truncated toward zero like the other numeric reads, so 3.8 becomes 3.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 3);
				Vector3 o = C2S.CalculateOffset(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			
			else if (count == 4) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				// For four and five arguments, slots 2 and 3 are read with ToVector2 without a
				// prior type test. Only the panel, pivot and bool slots are checked.
				Vector2 arg1 = ToLua.ToVector2(L, 2);
				Vector2 arg2 = ToLua.ToVector2(L, 3);
				UIWidget.Pivot arg3 = (UIWidget.Pivot)ToLua.CheckObject(L, 4, typeof(UIWidget.Pivot));
				Vector3 o = C2S.CalculateOffset(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 5) {
				UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
				Vector2 arg1 = ToLua.ToVector2(L, 2);
				Vector2 arg2 = ToLua.ToVector2(L, 3);
				UIWidget.Pivot arg3 = (UIWidget.Pivot)ToLua.CheckObject(L, 4, typeof(UIWidget.Pivot));
				// Slot 5 is validated as a boolean before being passed on.
				bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
				Vector3 o = C2S.CalculateOffset(arg0, arg1, arg2, arg3, arg4);
				ToLua.Push(L, o);
				return 1;
			}
			// Reached for counts other than 2 to 5, or when three arguments match neither type
			// pair.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CalculateOffset");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards a GameObject or Component target and one or two bools to C2S.ActiveUICollider. Both
	/// target types are tried for each count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ActiveUICollider(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<Component, bool>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				// Read by Lua truthiness after the bool check has passed.
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.ActiveUICollider(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<GameObject, bool>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.ActiveUICollider(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<GameObject, bool, bool>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.ActiveUICollider(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Component, bool, bool>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.ActiveUICollider(arg0, arg1, arg2);
				return 0;
			}
			// Reached for counts other than 2 or 3, or when the slots fit neither target pattern.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ActiveUICollider");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the same argument shapes as ActiveUICollider but forwards to C2S.ActiveCollider. Here
	/// the GameObject and Component branches are tried in a different order.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ActiveCollider(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<GameObject, bool>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.ActiveCollider(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Component, bool>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.ActiveCollider(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<Component, bool, bool>(L, 1)) {
				Component arg0 = (Component)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.ActiveCollider(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<GameObject, bool, bool>(L, 1)) {
				GameObject arg0 = (GameObject)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.ActiveCollider(arg0, arg1, arg2);
				return 0;
			}
			// Reached for counts other than 2 or 3, or when neither target pattern matches.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ActiveCollider");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes exactly four numbers and returns the Texture produced by C2S.RenderTexZallero.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RenderTexZallero(IntPtr L) {
		try {
			// CheckArgsCount raises a Lua error unless exactly four arguments were passed, so this
			// wrapper has no overload branches.
			ToLua.CheckArgsCount(L, 4);
			// luaL_checknumber raises an error when the slot cannot be read as a number, and the
			// int cast then truncates, so 256.7 becomes 256.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			Texture o = C2S.RenderTexZallero(arg0, arg1, arg2, arg3);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls the parameterless C2S overload when Lua passes no arguments and the Font overload when
	/// it passes one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RefreshFontTexture(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			if (count == 0) {
				C2S.RefreshFontTexture();
				return 0;
			}
			else if (count == 1) {
				// The single argument must convert to a Font, or CheckObject raises an argument
				// error.
				Font arg0 = (Font)ToLua.CheckObject(L, 1, typeof(Font));
				C2S.RefreshFontTexture(arg0);
				return 0;
			}
			// Reached when two or more arguments were passed.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.RefreshFontTexture");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards a UIWidget and zero to four numbers to C2S.SetColor. Each count maps to the
	/// overload with that many float parameters, so the numbers bind by position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetColor(IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);

			if (count == 1) {
				// The generic CheckObject raises an error when slot 1 is not a UIWidget.
				var arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				C2S.SetColor(arg0);
				return 0;
			}
			else if (count == 2) {
				var arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				// Each number is checked, so a nil in this position raises an error instead of
				// falling back to a shorter overload. The value is narrowed from double to float.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				C2S.SetColor(arg0, arg1);
				return 0;
			}
			else if (count == 3) {
				var arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				C2S.SetColor(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4) {
				var arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				C2S.SetColor(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5) {
				var arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				C2S.SetColor(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			// Reached for zero arguments or more than five.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetColor");
		}
		catch (Exception e) {
			// Exceptions raised inside C2S.SetColor come back to Lua as errors through this call.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
