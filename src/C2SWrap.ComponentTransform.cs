using System;
using System.Linq;
using DG.Tweening;
using LuaInterface;
#region 库
using UnityEngine;
#if LUA5_1 || (UNITY_WEBPLAYER && !UNITY_EDITOR) || UNITY_ANDROID
using LLong = System.Int32;
using LDouble = System.Single;
#else
using LLong = System.Int64;
using LDouble = System.Double;
#endif
#endregion

public partial class C2SWrap
{
	#region 调用导出、工厂函数
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetComponent(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32, System.String>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32, System.String>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.String arg2 = ToLua.ToString(L, 3);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32, System.Boolean>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component o = C2S.GetComponent(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetComponent");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetComponents(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component[] o = C2S.GetComponents(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component[] o = C2S.GetComponents(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32, System.Boolean>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component[] o = C2S.GetComponents(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				UnityEngine.Component[] o = C2S.GetComponents(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetComponents");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	#endregion

	#region public 函数导出
	#region Component 函数
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddComponent(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.AddComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.AddComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.AddComponent");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetOrAddComponent(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Int32>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetOrAddComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, System.Int32>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Int32 arg1 = (System.Int32)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.Component o = C2S.GetOrAddComponent(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.GetOrAddComponent");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	#endregion

	#region Transform 函数
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPos(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetPos(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Component, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetPos(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Component, System.Single, System.Single, System.Single, System.Boolean>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				System.Boolean arg4 = LuaDLL.lua_toboolean(L, 5);
				C2S.SetPos(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single, System.Single, System.Single, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				System.Boolean arg4 = LuaDLL.lua_toboolean(L, 5);
				C2S.SetPos(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetPos");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetScale(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Component, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetScale(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetScale(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Transform, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetScale(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetScale");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int KeepScale(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				C2S.KeepScale(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Component>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				C2S.KeepScale(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component, UnityEngine.Component>(L, 1)) {
				UnityEngine.Component arg0 = (UnityEngine.Component)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				C2S.KeepScale(arg0, arg1);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.KeepScale");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetRotation(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject>(L, 2)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				C2S.SetRotation(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Component>(L, 2)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				C2S.SetRotation(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Component, System.Boolean>(L, 2)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetRotation(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Boolean>(L, 2)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetRotation(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetRotation(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Transform, System.Single, System.Single, System.Single>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				C2S.SetRotation(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.GameObject, System.Single, System.Single, System.Single, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				System.Boolean arg4 = LuaDLL.lua_toboolean(L, 5);
				C2S.SetRotation(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes<UnityEngine.Transform, System.Single, System.Single, System.Single, System.Boolean>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				System.Single arg1 = (float)LuaDLL.lua_tonumber(L, 2);
				System.Single arg2 = (float)LuaDLL.lua_tonumber(L, 3);
				System.Single arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				System.Boolean arg4 = LuaDLL.lua_toboolean(L, 5);
				C2S.SetRotation(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetRotation");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetParent(System.IntPtr L) {
		try {
			int count = LuaDLL.lua_gettop(L);
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Component>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				C2S.SetParent(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Transform>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				C2S.SetParent(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				C2S.SetParent(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Component>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				C2S.SetParent(arg0, arg1);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Transform>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				C2S.SetParent(arg0, arg1);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Component, System.Boolean>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetParent(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Component, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetParent(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetParent(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Transform, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetParent(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Transform, System.Boolean>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				C2S.SetParent(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Component, System.Boolean, System.Boolean>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetParent(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.Transform, UnityEngine.Transform, System.Boolean, System.Boolean>(L, 1)) {
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetParent(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.GameObject, System.Boolean, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.GameObject arg1 = (UnityEngine.GameObject)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetParent(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Component, System.Boolean, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Component arg1 = (UnityEngine.Component)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetParent(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<UnityEngine.GameObject, UnityEngine.Transform, System.Boolean, System.Boolean>(L, 1)) {
				UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.ToObject(L, 1);
				UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				System.Boolean arg2 = LuaDLL.lua_toboolean(L, 3);
				System.Boolean arg3 = LuaDLL.lua_toboolean(L, 4);
				C2S.SetParent(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.SetParent");
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	#endregion

	#region 自定义函数
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetPositionByNodeAndOffset(System.IntPtr L) {
		try {
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.GameObject arg0 = (UnityEngine.GameObject)ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			UnityEngine.Transform arg1 = (UnityEngine.Transform)ToLua.CheckObject(L, 2, typeof(UnityEngine.Transform));
			System.Single arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			System.Single arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Single arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			C2S.SetPositionByNodeAndOffset(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e) {
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	#endregion
	#endregion
}
