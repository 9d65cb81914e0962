/*
 * Exposes static C2S methods to Lua through ToLua. Each wrapper receives the Lua state, reads its
 * arguments from stack slots 1 upward, calls the matching C2S method and pushes any result back.
 * It then returns how many values it pushed. Wrappers with a fixed signature check the exact
 * argument count first. The overloaded ones dispatch on the count from lua_gettop and, where two
 * overloads share a count, on the runtime types of the arguments. Any exception thrown inside a
 * wrapper is caught and handed to toluaL_exception, so it surfaces as a Lua error instead of
 * crossing the native boundary.
 */
using System;
using LuaInterface;

public partial class C2SWrap
{
	/// <summary>
	/// The MonoPInvokeCallback attribute, repeated on every wrapper, marks the static method as
	/// callable from native Lua code under ahead-of-time compilation. Each wrapper must stay static
	/// and match the LuaCSFunction shape of one IntPtr in and one int out.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetManualWidth(IntPtr L)
	{
		try
		{
			// Rejects calls that pass any argument, so a stray value from Lua is an error rather
			// than being silently ignored.
			ToLua.CheckArgsCount(L, 0);
			float o = C2S.GetManualWidth();
			LuaDLL.lua_pushnumber(L, o);
			// The return value tells Lua how many results sit on the stack: 1 for getters like
			// this one, 0 for wrappers that push nothing.
			return 1;
		}
		catch (Exception e)
		{
			// toluaL_exception turns the managed exception into a Lua error, and its return value
			// is passed straight back to Lua.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetManualHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			float o = C2S.GetManualHeight();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ResetPanel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckObject verifies that slot 1 holds a UIPanel before the cast, so a wrong type
			// fails here rather than inside C2S.
			UIPanel panel = (UIPanel)ToLua.CheckObject(L, 1, typeof(UIPanel));
			C2S.ResetPanel(panel);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetWidgetScale(IntPtr L)
	{
		try
		{
			// Expects the widget and then two numbers, in that order. Lua numbers arrive as
			// doubles and are narrowed to float.
			ToLua.CheckArgsCount(L, 3);
			UIWidget obj = (UIWidget)ToLua.CheckObject<UIWidget>(L, 1);
			float widgetW = (float)LuaDLL.luaL_checknumber(L, 2);
			float widgetH = (float)LuaDLL.luaL_checknumber(L, 3);
			float o = C2S.GetWidgetScale(obj, widgetW, widgetH);
			// The single float result from C2S becomes one Lua number.
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPlayDOTween(IntPtr L)
	{
		try
		{
			// Overloads are chosen by argument count alone. Every slot is then read with a check
			// call, so a wrong type in any slot fails instead of falling through to another
			// branch.
			int num = LuaDLL.lua_gettop(L);
			if (num == 4)
			{
				float endval = (float)LuaDLL.luaL_checknumber(L, 1);
				float time = (float)LuaDLL.luaL_checknumber(L, 2);
				float delay = (float)LuaDLL.luaL_checknumber(L, 3);
				LuaFunction funcs = ToLua.CheckLuaFunction(L, 4);
				// With four arguments the end callback is null, the loop type defaults to 1 and
				// snap to false. The longer forms replace these defaults from the right: five adds
				// the end callback, six the loop type, seven snap.
				DG.Tweening.Tweener o = C2S.OnPlayDOTween(endval, time, delay, funcs, null, 1, false);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 5)
			{
				float endval2 = (float)LuaDLL.luaL_checknumber(L, 1);
				float time2 = (float)LuaDLL.luaL_checknumber(L, 2);
				float delay2 = (float)LuaDLL.luaL_checknumber(L, 3);
				LuaFunction funcs2 = ToLua.CheckLuaFunction(L, 4);
				LuaFunction endFuncs = ToLua.CheckLuaFunction(L, 5);
				DG.Tweening.Tweener o2 = C2S.OnPlayDOTween(endval2, time2, delay2, funcs2, endFuncs, 1, false);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 6)
			{
				float endval3 = (float)LuaDLL.luaL_checknumber(L, 1);
				float time3 = (float)LuaDLL.luaL_checknumber(L, 2);
				float delay3 = (float)LuaDLL.luaL_checknumber(L, 3);
				LuaFunction funcs3 = ToLua.CheckLuaFunction(L, 4);
				LuaFunction endFuncs2 = ToLua.CheckLuaFunction(L, 5);
				// The number is cast straight to byte, dropping any fraction, so 2.7 from Lua
				// becomes loop type 2.
				byte loopType = (byte)LuaDLL.luaL_checknumber(L, 6);
				DG.Tweening.Tweener o3 = C2S.OnPlayDOTween(endval3, time3, delay3, funcs3, endFuncs2, loopType, false);
				ToLua.PushObject(L, o3);
				return 1;
			}
			if (num == 7)
			{
				float endval4 = (float)LuaDLL.luaL_checknumber(L, 1);
				float time4 = (float)LuaDLL.luaL_checknumber(L, 2);
				float delay4 = (float)LuaDLL.luaL_checknumber(L, 3);
				LuaFunction funcs4 = ToLua.CheckLuaFunction(L, 4);
				LuaFunction endFuncs3 = ToLua.CheckLuaFunction(L, 5);
				byte loopType2 = (byte)LuaDLL.luaL_checknumber(L, 6);
				bool snap = LuaDLL.luaL_checkboolean(L, 7);
				DG.Tweening.Tweener o4 = C2S.OnPlayDOTween(endval4, time4, delay4, funcs4, endFuncs3, loopType2, snap);
				ToLua.PushObject(L, o4);
				return 1;
			}
			// Any count other than 4 to 7 lands here, for example a call with three arguments.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.OnPlayDOTween");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPlayDoMove(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// For four and five arguments the branch is picked by the count and the types of all
			// slots, so the first argument may be a Transform or a GameObject. Because CheckTypes
			// has already verified the types, the plain To* readers are used instead of the Check*
			// ones.
			if (num == 4 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Transform, float, LuaFunction>(L, 1))
			{
				UnityEngine.Transform worldPosTargetTran = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Transform targetTran = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				float time = (float)LuaDLL.lua_tonumber(L, 3);
				LuaFunction clbFunc2 = ToLua.ToLuaFunction(L, 4);
				// Omitting the fifth argument passes false for the last parameter.
				DG.Tweening.Tween o = C2S.OnPlayDoMove(worldPosTargetTran, targetTran, time, clbFunc2, false);
				ToLua.PushObject(L, o);
				return 1;
			}
			if (num == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Transform, float, LuaFunction>(L, 1))
			{
				UnityEngine.GameObject worldPosTargetTran2 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Transform targetTran2 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				float time2 = (float)LuaDLL.lua_tonumber(L, 3);
				LuaFunction clbFunc3 = ToLua.ToLuaFunction(L, 4);
				DG.Tweening.Tween o2 = C2S.OnPlayDoMove(worldPosTargetTran2, targetTran2, time2, clbFunc3, false);
				ToLua.PushObject(L, o2);
				return 1;
			}
			if (num == 5 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Transform, float, LuaFunction, bool>(L, 1))
			{
				UnityEngine.GameObject worldPosTargetTran3 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Transform targetTran3 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				float time3 = (float)LuaDLL.lua_tonumber(L, 3);
				LuaFunction clbFunc4 = ToLua.ToLuaFunction(L, 4);
				// lua_toboolean is safe to use here because CheckTypes already confirmed slot 5
				// holds a boolean.
				bool isInit = LuaDLL.lua_toboolean(L, 5);
				DG.Tweening.Tween o3 = C2S.OnPlayDoMove(worldPosTargetTran3, targetTran3, time3, clbFunc4, isInit);
				ToLua.PushObject(L, o3);
				return 1;
			}
			if (num == 5 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Transform, float, LuaFunction, bool>(L, 1))
			{
				UnityEngine.Transform worldPosTargetTran4 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Transform targetTran4 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				float time4 = (float)LuaDLL.lua_tonumber(L, 3);
				LuaFunction clbFunc = ToLua.ToLuaFunction(L, 4);
				bool isInit2 = LuaDLL.lua_toboolean(L, 5);
				DG.Tweening.Tween o4 = C2S.OnPlayDoMove(worldPosTargetTran4, targetTran4, time4, clbFunc, isInit2);
				ToLua.PushObject(L, o4);
				return 1;
			}
			// The six-argument form takes a GameObject and explicit x, y and z end coordinates
			// instead of a target transform. Nothing is pushed for it, so Lua gets no return value
			// and the wrapper returns 0.
			if (num == 6)
			{
				UnityEngine.GameObject objHero = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				float endX = (float)LuaDLL.luaL_checknumber(L, 2);
				float endY = (float)LuaDLL.luaL_checknumber(L, 3);
				float endZ = (float)LuaDLL.luaL_checknumber(L, 4);
				float time5 = (float)LuaDLL.luaL_checknumber(L, 5);
				LuaFunction clbFunc5 = ToLua.CheckLuaFunction(L, 6);
				C2S.OnPlayDoMove(objHero, endX, endY, endZ, time5, clbFunc5);
				return 0;
			}
			// Reached when the count matches no branch, or when the types match none of the four-
			// or five-argument signatures.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.OnPlayDoMove");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMousePositionY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			float o = C2S.GetMousePositionY();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCParticles(IntPtr L)
	{
		try
		{
			// Each argument count from 1 to 6 has a Component form and a GameObject form, told
			// apart by CheckTypes on the first slot. Omitted trailing arguments take the defaults
			// used in the one-argument call.
			int num = LuaDLL.lua_gettop(L);
			if (num == 1 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 1))
			{
				UnityEngine.Component subPar = (UnityEngine.Component)ToLua.ToObject(L, 1);
				// Defaults: sorting order offset 1, beReset false, paused true, speed 1 and
				// timeOut 0.
				C2S.SetCParticles(subPar, 1, false, true, 1f, 0f);
				return 0;
			}
			if (num == 1 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 1))
			{
				UnityEngine.GameObject subPar2 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				C2S.SetCParticles(subPar2, 1, false, true, 1f, 0f);
				return 0;
			}
			if (num == 2 && TypeChecker.CheckTypes<UnityEngine.Component, int>(L, 1))
			{
				UnityEngine.Component subPar3 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				// The offset is truncated toward zero before the call, so 2.9 from Lua becomes 2.
				int sortingOrderOffset = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetCParticles(subPar3, sortingOrderOffset, false, true, 1f, 0f);
				return 0;
			}
			if (num == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, int>(L, 1))
			{
				UnityEngine.GameObject subPar4 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int sortingOrderOffset2 = (int)LuaDLL.lua_tonumber(L, 2);
				C2S.SetCParticles(subPar4, sortingOrderOffset2, false, true, 1f, 0f);
				return 0;
			}
			// For three and four arguments the GameObject test runs before the Component one,
			// while for one, two, five and six it runs after. The order matters only if one value
			// could satisfy both checks.
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool>(L, 1))
			{
				UnityEngine.GameObject subPar5 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int sortingOrderOffset3 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset = LuaDLL.lua_toboolean(L, 3);
				C2S.SetCParticles(subPar5, sortingOrderOffset3, beReset, true, 1f, 0f);
				return 0;
			}
			if (num == 3 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool>(L, 1))
			{
				UnityEngine.Component subPar6 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int sortingOrderOffset4 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetCParticles(subPar6, sortingOrderOffset4, beReset2, true, 1f, 0f);
				return 0;
			}
			if (num == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool, bool>(L, 1))
			{
				UnityEngine.GameObject subPar7 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int sortingOrderOffset5 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset3 = LuaDLL.lua_toboolean(L, 3);
				bool paused = LuaDLL.lua_toboolean(L, 4);
				C2S.SetCParticles(subPar7, sortingOrderOffset5, beReset3, paused, 1f, 0f);
				return 0;
			}
			if (num == 4 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool, bool>(L, 1))
			{
				UnityEngine.Component subPar8 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int sortingOrderOffset6 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset4 = LuaDLL.lua_toboolean(L, 3);
				bool paused2 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetCParticles(subPar8, sortingOrderOffset6, beReset4, paused2, 1f, 0f);
				return 0;
			}
			if (num == 5 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool, bool, float>(L, 1))
			{
				UnityEngine.Component subPar9 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int sortingOrderOffset7 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset5 = LuaDLL.lua_toboolean(L, 3);
				bool paused3 = LuaDLL.lua_toboolean(L, 4);
				// The fifth argument replaces the default speed of 1, while timeOut still defaults
				// to 0.
				float speed = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetCParticles(subPar9, sortingOrderOffset7, beReset5, paused3, speed, 0f);
				return 0;
			}
			if (num == 5 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool, bool, float>(L, 1))
			{
				UnityEngine.GameObject subPar10 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int sortingOrderOffset8 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset6 = LuaDLL.lua_toboolean(L, 3);
				bool paused4 = LuaDLL.lua_toboolean(L, 4);
				float speed2 = (float)LuaDLL.lua_tonumber(L, 5);
				C2S.SetCParticles(subPar10, sortingOrderOffset8, beReset6, paused4, speed2, 0f);
				return 0;
			}
			if (num == 6 && TypeChecker.CheckTypes<UnityEngine.Component, int, bool, bool, float, float>(L, 1))
			{
				UnityEngine.Component subPar11 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				int sortingOrderOffset9 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset7 = LuaDLL.lua_toboolean(L, 3);
				bool paused5 = LuaDLL.lua_toboolean(L, 4);
				float speed3 = (float)LuaDLL.lua_tonumber(L, 5);
				// Only the six-argument forms let Lua set timeOut. Every shorter form passes 0.
				float timeOut = (float)LuaDLL.lua_tonumber(L, 6);
				C2S.SetCParticles(subPar11, sortingOrderOffset9, beReset7, paused5, speed3, timeOut);
				return 0;
			}
			if (num == 6 && TypeChecker.CheckTypes<UnityEngine.GameObject, int, bool, bool, float, float>(L, 1))
			{
				UnityEngine.GameObject subPar12 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				int sortingOrderOffset10 = (int)LuaDLL.lua_tonumber(L, 2);
				bool beReset8 = LuaDLL.lua_toboolean(L, 3);
				bool paused6 = LuaDLL.lua_toboolean(L, 4);
				float speed4 = (float)LuaDLL.lua_tonumber(L, 5);
				float timeOut2 = (float)LuaDLL.lua_tonumber(L, 6);
				C2S.SetCParticles(subPar12, sortingOrderOffset10, beReset8, paused6, speed4, timeOut2);
				return 0;
			}
			// Reached for counts outside 1 to 6, or when slot types fit neither the Component nor
			// the GameObject signature for that count.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetCParticles");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPlayerPrefsStr(IntPtr L)
	{
		try
		{
			// Both key and value must be Lua strings. The call pushes nothing back.
			ToLua.CheckArgsCount(L, 2);
			string key = ToLua.CheckString(L, 1);
			string value = ToLua.CheckString(L, 2);
			C2S.SetPlayerPrefsStr(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlayerPrefsStr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string key = ToLua.CheckString(L, 1);
			string playerPrefsStr = C2S.GetPlayerPrefsStr(key);
			// The string returned by C2S for the key is pushed as one Lua string.
			LuaDLL.lua_pushstring(L, playerPrefsStr);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPlayerPrefsInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string key = ToLua.CheckString(L, 1);
			// The Lua number is truncated to int before storing, so 5.8 is saved as 5.
			int value = (int)LuaDLL.luaL_checknumber(L, 2);
			C2S.SetPlayerPrefsInt(key, value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlayerPrefsInt(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string key = ToLua.CheckString(L, 1);
			int playerPrefsInt = C2S.GetPlayerPrefsInt(key);
			// Pushed with lua_pushinteger, unlike the float getters above, which use
			// lua_pushnumber.
			LuaDLL.lua_pushinteger(L, playerPrefsInt);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Login(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// Takes no arguments and pushes no result; LoginOut and ExitGame below have the same
			// shape.
			C2S.Login();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoginOut(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			C2S.LoginOut();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Pay(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single string argument is forwarded unchanged to C2S.Pay, and nothing is
			// returned to Lua.
			string type = ToLua.CheckString(L, 1);
			C2S.Pay(type);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ExitGame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			C2S.ExitGame();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ZalleRoole(IntPtr L)
	{
		try
		{
			// Takes exactly one string and forwards it as is. EnterGame and RoleLvUp below follow
			// the same pattern.
			ToLua.CheckArgsCount(L, 1);
			string value = ToLua.CheckString(L, 1);
			C2S.ZalleRoole(value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EnterGame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string value = ToLua.CheckString(L, 1);
			C2S.EnterGame(value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RoleLvUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string value = ToLua.CheckString(L, 1);
			C2S.RoleLvUp(value);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PaySuccess(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The product identifier must be a Lua string and is passed through without
			// conversion.
			string productId = ToLua.CheckString(L, 1);
			C2S.PaySuccess(productId);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetChannelID(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// Takes no arguments and returns the string from C2S as one Lua value.
			string channelID = C2S.GetChannelID();
			LuaDLL.lua_pushstring(L, channelID);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMd5(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string pSourceStr = ToLua.CheckString(L, 1);
			// The source string from slot 1 is passed to C2S.GetMd5, and the string it returns is
			// pushed to Lua as one value.
			string md = C2S.GetMd5(pSourceStr);
			LuaDLL.lua_pushstring(L, md);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
