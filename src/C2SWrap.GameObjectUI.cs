// Lua wrappers (generated style) for the C2S.cs functions that C2SWrap.Register names and the
// other C2SWrap files do not hold: transform by node point, layers, destroy/activate, lookup,
// raycast name, messages, material texture, quality, cameras, UI creation, UI events, panel
// constraint and reposition. Overloads are chosen by argument count, then by the Lua types.
using System;
using LuaInterface;

public partial class C2SWrap
{
	/// <summary>
	/// Registered as a Lua C function: it reads its arguments from the stack L and returns how many
	/// results it pushed, 0 here because the C2S call returns nothing. Unlike the other wrappers in
	/// this file it has one fixed form, so CheckArgsCount requires exactly five values and each
	/// Check call verifies its own argument, with no branch test.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPositionByNodeOfTransformPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			// luaL_checknumber yields a double; the casts narrow the three coordinates to float
			// before they reach C2S.
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			C2S.SetPositionByNodeOfTransformPoint(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			// Any C# exception, including one from the checks above, is turned into a Lua error by
			// toluaL_exception, and its return value goes back to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every wrapper from here on picks an overload first by lua_gettop, the number of values Lua
	/// passed, and then by TypeChecker.CheckTypes from stack index 1; the first branch that matches
	/// wins. GameObject branches are tried before Component ones, so a Lua GameObject takes the
	/// GameObject overload, while a Transform or UILabel takes the Component one.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLayer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Without the third argument the children get the layer too.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, int>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				// Casting the Lua number to int drops any fraction toward zero, e.g. 5.9 becomes
				// layer 5.
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetLayer(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, int>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetLayer(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				// lua_toboolean follows Lua truth: only nil and false read as false.
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetLayer(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetLayer(arg0, arg1, arg2);
				return 0;
			}
			// Reached when no count and type pair matches, e.g. a string first argument or four
			// arguments; the message names the C2S method so the Lua error points at it.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetLayer");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The int result is pushed with lua_pushinteger, and the return value 1 tells Lua that one
	/// result is on the stack.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLayer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int o = C2S.GetLayer(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int o = C2S.GetLayer(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetLayer");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any engine object is accepted; the second argument delays the destruction in seconds.
			if (count == 1 && TypeChecker.CheckTypes<UnityEngine.Object>(L, 1))
			{
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
				C2S.Destroy(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Object, float>(L, 1))
			{
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
				// The delay is narrowed from Lua's double to float before C2S.Destroy receives it.
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				C2S.Destroy(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Destroy");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only two-argument forms exist: a GameObject, or a component that is passed to C2S as is,
	/// followed by the flag read as Lua truth.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, bool>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.SetActive(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, bool>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				bool arg1 = LuaDLL.lua_toboolean(L, 2);
				C2S.SetActive(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetActive");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Besides the label there can be one, two or four more values, each count matching one C2S
	/// overload; with three more values (four in all) no branch matches and the call fails.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetLabelEffectStyle(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The colour is an RGBA integer; it goes through long so that values above 0x7FFFFFFF keep their bits.
			if (count == 2 && TypeChecker.CheckTypes<UILabel, int>(L, 1))
			{
				UILabel arg0 = (UILabel)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetLabelEffectStyle(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UILabel, int, int>(L, 1))
			{
				UILabel arg0 = (UILabel)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				// Example of the long step: 4278190335 (0xFF0000FF) is above int.MaxValue; it
				// converts exactly to long, and narrowing that to int keeps the low 32 bits,
				// giving -16776961 with the same bits.
				int arg2 = (int)(long)LuaDLL.lua_tonumber(L, 3);
				C2S.SetLabelEffectStyle(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UILabel, int, int, float, float>(L, 1))
			{
				UILabel arg0 = (UILabel)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				int arg2 = (int)(long)LuaDLL.lua_tonumber(L, 3);
				// The two trailing values are only accepted together and are narrowed from double
				// to float.
				float arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetLabelEffectStyle(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetLabelEffectStyle");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// With two values the first gives the object to start from and the second the path; it may be
	/// a GameObject or any component.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindTransform(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With only a path the whole scene is searched; a missing object gives nil.
			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.Transform o = C2S.FindTransform(arg0);
				// ToLua.Push hands the Transform back to Lua as one result.
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, string>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UnityEngine.Transform o = C2S.FindTransform(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, string>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UnityEngine.Transform o = C2S.FindTransform(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.FindTransform");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same two root forms as FindTransform's two-argument branches, but with no path-only form: a
	/// single string falls through to the error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FindTransformDeep(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, string>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UnityEngine.Transform o = C2S.FindTransformDeep(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, string>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UnityEngine.Transform o = C2S.FindTransformDeep(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.FindTransformDeep");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The int second value is truncated from the Lua number; an optional third bool selects the
	/// three-argument C2S overload. The found Component is pushed as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetComponentInParent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, int>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetComponentInParent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, int>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetComponentInParent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component o = C2S.GetComponentInParent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component o = C2S.GetComponentInParent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetComponentInParent");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both arguments must be the same kind: a GameObject paired with a component matches neither
	/// branch and ends in the error. The Vector3 result is pushed by ToLua.Push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int WorldToScreenPoint(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The UI object (second) is moved; its new local position is returned.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				UnityEngine.Vector3 o = C2S.WorldToScreenPoint(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				UnityEngine.Vector3 o = C2S.WorldToScreenPoint(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.WorldToScreenPoint");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only zero or two values are accepted; a single coordinate has no branch and ends in the
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetRaycastGameObjectName(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Without arguments the mouse position is used; nothing hit gives nil.
			if (count == 0)
			{
				string o = C2S.GetRaycastGameObjectName();
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<float, float>(L, 1))
			{
				// Both numbers are narrowed from Lua's double to float before C2S receives them.
				float arg0 = (float)LuaDLL.lua_tonumber(L, 1);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				string o = C2S.GetRaycastGameObjectName(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetRaycastGameObjectName");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The third value is typed object, so any Lua value passes the check, and ToVarObject converts
	/// it to a C# object before C2S gets it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendObjMessage(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, string>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				C2S.SendObjMessage(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, string>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				C2S.SendObjMessage(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, string, object>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.SendObjMessage(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, string, object>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.SendObjMessage(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SendObjMessage");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The second value must be a Texture userdata in every form; an optional string third value
	/// selects the three-argument C2S overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetMaterialTexture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Texture>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Texture arg1 = (UnityEngine.Texture)ToLua.ToObject(L, 2);
				C2S.SetMaterialTexture(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Texture>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Texture arg1 = (UnityEngine.Texture)ToLua.ToObject(L, 2);
				C2S.SetMaterialTexture(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Texture, string>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Texture arg1 = (UnityEngine.Texture)ToLua.ToObject(L, 2);
				string arg2 = ToLua.ToString(L, 3);
				C2S.SetMaterialTexture(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Texture, string>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Texture arg1 = (UnityEngine.Texture)ToLua.ToObject(L, 2);
				string arg2 = ToLua.ToString(L, 3);
				C2S.SetMaterialTexture(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetMaterialTexture");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// As in WorldToScreenPoint, a mixed GameObject and component pair fails both branches; the
	/// bool result goes back through lua_pushboolean.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsChild(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The child comes first, the parent second.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				bool o = C2S.IsChild(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				bool o = C2S.IsChild(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.IsChild");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly one number is accepted and truncated to int; no argument or a non-number ends in the
	/// error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetQualitySetting(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<int>(L, 1))
			{
				int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				C2S.SetQualitySetting(arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetQualitySetting");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The Camera itself must be passed, not its GameObject. The optional third value is narrowed
	/// through long like the colour in SetLabelEffectStyle, so values above int.MaxValue keep their
	/// low 32 bits.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraClearFlag(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Camera, int>(L, 1))
			{
				UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetCameraClearFlag(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Camera, int, int>(L, 1))
			{
				UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				int arg2 = (int)(long)LuaDLL.lua_tonumber(L, 3);
				C2S.SetCameraClearFlag(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetCameraClearFlag");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The parent may be a GameObject or any component; the GameObject branch is tried first, and
	/// the created GameObject is pushed as the one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SimpleCreateUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Loads synchronously through ResourceMgr; a nil parent puts the UI under the UI Root.
			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.GameObject o = C2S.SimpleCreateUI(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, UnityEngine.GameObject>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				UnityEngine.GameObject o = C2S.SimpleCreateUI(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, UnityEngine.Component>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				UnityEngine.GameObject o = C2S.SimpleCreateUI(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SimpleCreateUI");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only three or four values are accepted: the path, a parent and the Lua function.
	/// ToLuaFunction wraps the function for C#, and C2S decides when it is called; an optional
	/// fourth value of any type comes through ToVarObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Loads asynchronously; the callback gets the object (after self when a fourth value is given).
			if (count == 3 && TypeChecker.CheckTypes<string, UnityEngine.GameObject, LuaFunction>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				C2S.CreateUI(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, UnityEngine.Component, LuaFunction>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				C2S.CreateUI(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, UnityEngine.GameObject, LuaFunction, object>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				C2S.CreateUI(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, UnityEngine.Component, LuaFunction, object>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				C2S.CreateUI(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CreateUI");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Each extra trailing value selects the next larger C2S overload: the name alone, then a
	/// float, then an int narrowed through long, then a bool. Values left out are left to the
	/// chosen C2S overload.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CameraCreate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<string>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				UnityEngine.Camera o = C2S.CameraCreate(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<string, float>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Camera o = C2S.CameraCreate(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<string, float, int>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				// Narrowing through long, as in SetLabelEffectStyle, keeps the low 32 bits of
				// values above int.MaxValue.
				int arg2 = (int)(long)LuaDLL.lua_tonumber(L, 3);
				UnityEngine.Camera o = C2S.CameraCreate(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<string, float, int, bool>(L, 1))
			{
				string arg0 = ToLua.ToString(L, 1);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				int arg2 = (int)(long)LuaDLL.lua_tonumber(L, 3);
				bool arg3 = LuaDLL.lua_toboolean(L, 4);
				UnityEngine.Camera o = C2S.CameraCreate(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CameraCreate");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The int second value and the Lua function are passed on as read, and an optional fourth
	/// value of any type comes through ToVarObject. The int from C2S is pushed with
	/// lua_pushinteger.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIEventCB(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The returned index is what Removeindex takes.
			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, LuaFunction>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				int o = C2S.UIEventCB(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, int, LuaFunction>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				int o = C2S.UIEventCB(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, LuaFunction, object>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				int o = C2S.UIEventCB(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Component, int, LuaFunction, object>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				LuaFunction arg2 = ToLua.ToLuaFunction(L, 3);
				object arg3 = ToLua.ToVarObject(L, 4);
				int o = C2S.UIEventCB(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.UIEventCB");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One value selects the one-argument C2S overload; a second number, truncated to int, selects
	/// the overload that also takes it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UIEventClear(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				C2S.UIEventClear(arg0);
				return 0;
			}
			else if (count == 1 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				C2S.UIEventClear(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, int>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.UIEventClear(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, int>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int arg1 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.UIEventClear(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.UIEventClear");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The first value must be a UIPanel itself; the target may be a GameObject or any component,
	/// and the bool result from C2S is pushed back.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConstrainTargetToBounds(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Without the third argument the target moves at once.
			if (count == 2 && TypeChecker.CheckTypes<UIPanel, UnityEngine.GameObject>(L, 1))
			{
				UIPanel arg0 = (UIPanel)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				bool o = C2S.ConstrainTargetToBounds(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UIPanel, UnityEngine.Component>(L, 1))
			{
				UIPanel arg0 = (UIPanel)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				bool o = C2S.ConstrainTargetToBounds(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UIPanel, UnityEngine.GameObject, bool>(L, 1))
			{
				UIPanel arg0 = (UIPanel)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool o = C2S.ConstrainTargetToBounds(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UIPanel, UnityEngine.Component, bool>(L, 1))
			{
				UIPanel arg0 = (UIPanel)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				bool arg2 = LuaDLL.lua_toboolean(L, 3);
				bool o = C2S.ConstrainTargetToBounds(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ConstrainTargetToBounds");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The single value may be a GameObject or any component; any other count or type ends in the
	/// error below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reposition(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				C2S.Reposition(arg0);
				return 0;
			}
			else if (count == 1 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				C2S.Reposition(arg0);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Reposition");
		}
		catch (Exception e)
		{
			// As in every wrapper here, a C# exception from C2S reaches the Lua caller as a Lua
			// error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
