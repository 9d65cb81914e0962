/*
 * Exposes C2S helpers for widgets, colors, pivots, scroll views, labels and screen size to Lua as
 * static callbacks. Every callback follows one pattern: it reads arguments from the Lua stack,
 * converts and checks them, calls the matching C2S method, pushes any result, and returns the
 * number of values pushed. Methods with optional trailing arguments branch on lua_gettop and fill
 * in fixed defaults for the omitted ones. Methods that accept either a GameObject or a Component
 * test TypeChecker candidate lists in a fixed order. The methods share no state, and each body
 * sits in try/catch so that a C# exception reaches Lua as a Lua error through toluaL_exception.
 */
using System;
using LuaInterface;

public partial class C2SWrap
{
	/// <summary>
	/// The attribute lets this static method be handed to native Lua as a LuaCSFunction under
	/// ahead-of-time compilation. The overload is chosen by argument count: one to five arguments,
	/// where the first is a UIWidget and the rest are numbers for the channels. Each omitted
	/// channel is passed as 255, the largest byte value, so SetColor32(w, 10, 20) calls
	/// C2S.SetColor32(w, 10, 20, 255, 255).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetColor32(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				C2S.SetColor32(arg0, 255, 255, 255, 255);
				return 0;
			}
			else if (count == 2)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				// luaL_checknumber raises a Lua error for a non-numeric argument, and the cast to
				// Byte drops the fraction, so 200.7 becomes 200.
				Byte arg1 = (Byte)LuaDLL.luaL_checknumber(L, 2);
				C2S.SetColor32(arg0, arg1, 255, 255, 255);
				return 0;
			}
			else if (count == 3)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				Byte arg1 = (Byte)LuaDLL.luaL_checknumber(L, 2);
				Byte arg2 = (Byte)LuaDLL.luaL_checknumber(L, 3);
				C2S.SetColor32(arg0, arg1, arg2, 255, 255);
				return 0;
			}
			else if (count == 4)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				Byte arg1 = (Byte)LuaDLL.luaL_checknumber(L, 2);
				Byte arg2 = (Byte)LuaDLL.luaL_checknumber(L, 3);
				Byte arg3 = (Byte)LuaDLL.luaL_checknumber(L, 4);
				C2S.SetColor32(arg0, arg1, arg2, arg3, 255);
				return 0;
			}
			else if (count == 5)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				Byte arg1 = (Byte)LuaDLL.luaL_checknumber(L, 2);
				Byte arg2 = (Byte)LuaDLL.luaL_checknumber(L, 3);
				Byte arg3 = (Byte)LuaDLL.luaL_checknumber(L, 4);
				Byte arg4 = (Byte)LuaDLL.luaL_checknumber(L, 5);
				C2S.SetColor32(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			// Reached with zero arguments or more than five; luaL_throw raises the Lua error, and
			// the returned value only satisfies the callback signature.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetColor32");
		}
		catch (Exception e)
		{
			// Any C# exception from the argument checks or from C2S is turned into a Lua error
			// raised in the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One argument must be a UIWidget. Three arguments are matched by type as GameObject or
	/// Component, then a boolean, then a string array. Two arguments, or a triple matching neither
	/// list, end in the invalid-arguments error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGray(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
				C2S.SetGray(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, Boolean, System.String[]>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				Boolean arg1 = LuaDLL.lua_toboolean(L, 2);
				string[] arg2 = ToLua.ToStringArray(L, 3);
				C2S.SetGray(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, Boolean, System.String[]>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				Boolean arg1 = LuaDLL.lua_toboolean(L, 2);
				string[] arg2 = ToLua.ToStringArray(L, 3);
				C2S.SetGray(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetGray");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetColorByHex(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises an error unless exactly two arguments are present, so no
			// defaults apply here.
			ToLua.CheckArgsCount(L, 2);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			// The Lua number is truncated toward zero by the cast, so 2.9 gives 2 and -1.5 gives
			// -1.
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetColorByHex(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			// The result is pushed as a Lua integer, and returning 1 tells Lua that one value is
			// on the stack.
			Int32 o = C2S.GetColor(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetColorByMy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			Int32 o = C2S.GetColorByMy(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ConvertColor(IntPtr L)
	{
		try
		{
			// The argument order is reversed from SetColorByHex: the number comes first and the
			// widget second.
			ToLua.CheckArgsCount(L, 2);
			Int32 arg0 = (Int32)LuaDLL.luaL_checknumber(L, 1);
			UIWidget arg1 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 2);
			C2S.ConvertColor(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGradientColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			// Both color arguments must be strings; CheckString raises a Lua error for other
			// types.
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			C2S.SetGradientColor(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGradientColor32(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			System.String arg1 = ToLua.CheckString(L, 2);
			System.String arg2 = ToLua.CheckString(L, 3);
			C2S.SetGradientColor32(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBtnState(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With two arguments the third C2S parameter is fixed to false. With three,
			// luaL_checkboolean reads the flag from slot 3.
			if (count == 2)
			{
				UIButton arg0 = (UIButton)ToLua.CheckObject(L, 1, typeof(UIButton));
				Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
				C2S.SetBtnState(arg0, arg1, false);
				return 0;
			}
			else if (count == 3)
			{
				UIButton arg0 = (UIButton)ToLua.CheckObject(L, 1, typeof(UIButton));
				Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
				Boolean arg2 = LuaDLL.luaL_checkboolean(L, 3);
				C2S.SetBtnState(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetBtnState");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CaluFullUISize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UIRoot arg0 = (UIRoot)ToLua.CheckObject(L, 1, typeof(UIRoot));
			// The Vector2 result goes back to Lua through ToLua.Push, so the script receives one
			// value.
			UnityEngine.Vector2 o = C2S.CaluFullUISize(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLabelLine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UILabel arg0 = (UILabel)ToLua.CheckObject(L, 1, typeof(UILabel));
			Int32 o = C2S.GetLabelLine(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPivot(IntPtr L)
	{
		try
		{
			// Each of the four SetPivot variants takes a target of a different UI type plus an
			// integer pivot value truncated from a Lua number, and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 2);
			UIWidget arg0 = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetPivot(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPivotSC(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetPivotSC(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPivotGR(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UIGrid arg0 = (UIGrid)ToLua.CheckObject(L, 1, typeof(UIGrid));
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetPivotGR(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPivotTB(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UITable arg0 = (UITable)ToLua.CheckObject(L, 1, typeof(UITable));
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetPivotTB(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetImgTextExcuteMethod(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToLua.CheckDelegate converts each Lua function argument into the named delegate
			// type, and the pair is passed to C2S together. A wrong type in either slot raises a
			// Lua error before C2S is called.
			NGUIText.OnGetBMSymbolCallBack arg0 = (NGUIText.OnGetBMSymbolCallBack)(ToLua.CheckDelegate<NGUIText.OnGetBMSymbolCallBack>(L, 1));
			NGUIText.OnExcuteBMSymbolCallBack arg1 = (NGUIText.OnExcuteBMSymbolCallBack)(ToLua.CheckDelegate<NGUIText.OnExcuteBMSymbolCallBack>(L, 2));
			C2S.SetImgTextExcuteMethod(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGetAtlas(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single argument becomes a Func<string, UIAtlas>, so the supplied Lua function is
			// invoked with a string and must yield a UIAtlas.
			Func<System.String, UIAtlas> arg0 = (Func<System.String, UIAtlas>)(ToLua.CheckDelegate<Func<System.String, UIAtlas>>(L, 1));
			C2S.SetGetAtlas(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTextSize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The string is passed unchanged to C2S, and the Vector2 it returns is pushed as the
			// single result.
			System.String arg0 = ToLua.CheckString(L, 1);
			UnityEngine.Vector2 o = C2S.GetTextSize(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UiPoolSetClipOffset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UIPanel arg0 = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
			// Both offsets are read as Lua numbers and narrowed to float before C2S receives them.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			C2S.UiPoolSetClipOffset(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanMoveUp(IntPtr L)
	{
		try
		{
			// One argument passes 0f as the second C2S parameter. Two arguments read it from slot
			// 2. Any other count raises the invalid-arguments error, and the three CanMove methods
			// that follow use the same scheme.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				System.Boolean o = C2S.CanMoveUp(arg0, 0f);
				// The bool result is pushed as a Lua boolean.
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = C2S.CanMoveUp(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CanMoveUp");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanMoveDown(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				System.Boolean o = C2S.CanMoveDown(arg0, 0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = C2S.CanMoveDown(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CanMoveDown");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanMoveLeft(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				System.Boolean o = C2S.CanMoveLeft(arg0, 0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = C2S.CanMoveLeft(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CanMoveLeft");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CanMoveRight(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				System.Boolean o = C2S.CanMoveRight(arg0, 0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = C2S.CanMoveRight(arg0, arg1);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CanMoveRight");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ScrollCanMove(IntPtr L)
	{
		try
		{
			// The direction is a truncated integer from slot 2, and the third value defaults to 0f
			// when only two arguments are given, so ScrollCanMove(sv, 1) calls
			// C2S.ScrollCanMove(sv, 1, 0f).
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
				System.Boolean o = C2S.ScrollCanMove(arg0, arg1, 0f);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UIScrollView arg0 = (UIScrollView)ToLua.CheckObject(L, 1, typeof(UIScrollView));
				Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				System.Boolean o = C2S.ScrollCanMove(arg0, arg1, arg2);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ScrollCanMove");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSpType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// The target is checked as UIBasicSprite, not UIWidget, so other widget types raise an
			// error here.
			UIBasicSprite arg0 = (UIBasicSprite)ToLua.CheckObject<UIBasicSprite>(L, 1);
			Int32 arg1 = (Int32)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetSpType(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FollowTarget(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.CheckObject(L, 1, typeof(UnityEngine.Transform));
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			// Both arguments must be Transforms; the Transform returned by C2S is pushed back as
			// the single result.
			UnityEngine.Transform o = C2S.FollowTarget(arg0, arg1);
			ToLua.PushSealed(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetGrayByOther(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Unlike SetGray there is no one-widget form, so only a three-argument call with a
			// matching type list is accepted.
			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, Boolean, System.String[]>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				Boolean arg1 = LuaDLL.lua_toboolean(L, 2);
				string[] arg2 = ToLua.ToStringArray(L, 3);
				C2S.SetGrayByOther(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, Boolean, System.String[]>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				Boolean arg1 = LuaDLL.lua_toboolean(L, 2);
				string[] arg2 = ToLua.ToStringArray(L, 3);
				C2S.SetGrayByOther(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetGrayByOther");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CalculateNextDepth(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A lone GameObject is tried first, then a lone Component; anything else, including a
			// count other than one, reaches the error.
			if (count == 1 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int o = C2S.CalculateNextDepth(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 1 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int o = C2S.CalculateNextDepth(arg0);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.CalculateNextDepth");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetUIPosAboutTrans(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Five arguments are accepted in three object pairings: GameObject and GameObject,
			// Component and Component, or Component and GameObject. A GameObject followed by a
			// Component matches none of these lists and ends in the error.
			if (count == 5 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject, int, float, float>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				// lua_tonumber does no checking of its own, but CheckTypes has already validated
				// slots 3 to 5. The cast to int truncates, so 3.8 becomes 3.
				int arg2 = (int)LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetUIPosAboutTrans(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Component, int, float, float>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetUIPosAboutTrans(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.GameObject, int, float, float>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				int arg2 = (int)LuaDLL.lua_tonumber(L, 3);
				float arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				float arg4 = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetUIPosAboutTrans(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetUIPosAboutTrans");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddSp(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The object is matched as GameObject before Component, and the second argument must
			// be a string. The UISprite from C2S is returned as one value.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.String>(L, 1))
			{
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UISprite o = C2S.AddSp(arg0, arg1);
				ToLua.PushSealed(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, System.String>(L, 1))
			{
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				UISprite o = C2S.AddSp(arg0, arg1);
				ToLua.PushSealed(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.AddSp");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSaveStr(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// With one argument, null is passed as the second C2S parameter. With two, the second
			// must be a string checked by CheckString.
			if (count == 1)
			{
				UILabel arg0 = (UILabel)ToLua.CheckObject(L, 1, typeof(UILabel));
				System.String o = C2S.GetSaveStr(arg0, null);
				// The returned string is pushed as one Lua string value.
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UILabel arg0 = (UILabel)ToLua.CheckObject(L, 1, typeof(UILabel));
				System.String arg1 = ToLua.CheckString(L, 2);
				System.String o = C2S.GetSaveStr(arg0, arg1);
				LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetSaveStr");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenWidth(IntPtr L)
	{
		try
		{
			// Any argument at all makes CheckArgsCount raise an error. The float result is pushed
			// as a Lua number.
			ToLua.CheckArgsCount(L, 0);
			float o = C2S.GetScreenWidth();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenHeight(IntPtr L)
	{
		try
		{
			// Same zero-argument contract as GetScreenWidth, pushing the height as one Lua number.
			ToLua.CheckArgsCount(L, 0);
			float o = C2S.GetScreenHeight();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
