/*
 * Exposes static methods of C2S to Lua as a static library table named "C2S", using the ToLua
 * binding layer. Register must be called once with a LuaState; it opens the library table, binds a
 * Lua-visible name to each wrapper method, then closes the table. When Lua calls one of these
 * names, the wrappers in this file read and check arguments on the Lua stack, forward them to the
 * matching C2S method, and push any result back. Each of these wrappers returns the number of
 * values it pushed, and turns any .NET exception into a Lua error instead of letting it escape
 * into native code.
 */
using System;
using UnityEngine;
using LuaInterface;

public partial class C2SWrap
{
	public static void Register(LuaState L)
	{
		// Opens the "C2S" table; every RegFunction call until EndStaticLibs adds an entry to it,
		// so all registrations must stay between these two calls.
		L.BeginStaticLibs("C2S");
		// The string is the key Lua scripts call, so renaming a key breaks existing Lua callers
		// even if the C# method keeps its name.
		L.RegFunction("Removeindex", Removeindex);
		L.RegFunction("ToArray", ToArray);
		L.RegFunction("GetUICB", GetUICB);
		L.RegFunction("ListenOnUIGoClickCall", ListenOnUIGoClickCall);
		L.RegFunction("GetComponent", GetComponent);
		L.RegFunction("GetComponents", GetComponents);
		L.RegFunction("AddComponent", AddComponent);
		L.RegFunction("GetOrAddComponent", GetOrAddComponent);
		L.RegFunction("SetPos", SetPos);
		L.RegFunction("SetScale", SetScale);
		L.RegFunction("KeepScale", KeepScale);
		L.RegFunction("SetRotation", SetRotation);
		L.RegFunction("SetParent", SetParent);
		L.RegFunction("SetPositionByNodeAndOffset", SetPositionByNodeAndOffset);
		L.RegFunction("SetPositionByNodeOfTransformPoint", SetPositionByNodeOfTransformPoint);
		L.RegFunction("SetLayer", SetLayer);
		L.RegFunction("GetLayer", GetLayer);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("SetActive", SetActive);
		L.RegFunction("SetLabelEffectStyle", SetLabelEffectStyle);
		L.RegFunction("FindTransform", FindTransform);
		L.RegFunction("FindTransformDeep", FindTransformDeep);
		L.RegFunction("GetComponentInParent", GetComponentInParent);
		L.RegFunction("WorldToScreenPoint", WorldToScreenPoint);
		L.RegFunction("GetRaycastGameObjectName", GetRaycastGameObjectName);
		L.RegFunction("SendObjMessage", SendObjMessage);
		L.RegFunction("SetMaterialTexture", SetMaterialTexture);
		L.RegFunction("IsChild", IsChild);
		L.RegFunction("SetQualitySetting", SetQualitySetting);
		L.RegFunction("SetCameraClearFlag", SetCameraClearFlag);
		L.RegFunction("Connect", Connect);
		L.RegFunction("Send", Send);
		L.RegFunction("SessionClose", SessionClose);
		L.RegFunction("IsSessionConnected", IsSessionConnected);
		L.RegFunction("HttPost", HttPost);
		L.RegFunction("HttpGet", HttpGet);
		L.RegFunction("On", On);
		L.RegFunction("Off", Off);
		L.RegFunction("Trigger", Trigger);
		L.RegFunction("Capture", Capture);
		L.RegFunction("UnCapture", UnCapture);
		L.RegFunction("ChangeScene", ChangeScene);
		L.RegFunction("ChangeSceneNoLoading", ChangeSceneNoLoading);
		L.RegFunction("Timer", Timer);
		L.RegFunction("Cale", Cale);
		L.RegFunction("ToShortTime", ToShortTime);
		L.RegFunction("ToSeconds", ToSeconds);
		L.RegFunction("SimpleCreateUI", SimpleCreateUI);
		L.RegFunction("CreateUI", CreateUI);
		L.RegFunction("CameraCreate", CameraCreate);
		L.RegFunction("UIEventCB", UIEventCB);
		L.RegFunction("UIEventClear", UIEventClear);
		L.RegFunction("ConstrainTargetToBounds", ConstrainTargetToBounds);
		L.RegFunction("Reposition", Reposition);
		L.RegFunction("Tweener", Tweener);
		L.RegFunction("CenterOn", CenterOn);
		L.RegFunction("KeepToTheSide", KeepToTheSide);
		L.RegFunction("CalculateOffset", CalculateOffset);
		L.RegFunction("ActiveUICollider", ActiveUICollider);
		L.RegFunction("ActiveCollider", ActiveCollider);
		L.RegFunction("RenderTexZallero", RenderTexZallero);
		L.RegFunction("RefreshFontTexture", RefreshFontTexture);
		L.RegFunction("SetColor", SetColor);
		L.RegFunction("SetColor32", SetColor32);
		L.RegFunction("SetGray", SetGray);
		L.RegFunction("SetColorByHex", SetColorByHex);
		L.RegFunction("GetColor", GetColor);
		L.RegFunction("GetColorByMy", GetColorByMy);
		L.RegFunction("ConvertColor", ConvertColor);
		L.RegFunction("SetGradientColor", SetGradientColor);
		L.RegFunction("SetGradientColor32", SetGradientColor32);
		L.RegFunction("SetBtnState", SetBtnState);
		L.RegFunction("CaluFullUISize", CaluFullUISize);
		L.RegFunction("GetLabelLine", GetLabelLine);
		L.RegFunction("SetPivot", SetPivot);
		L.RegFunction("SetPivotSC", SetPivotSC);
		L.RegFunction("SetPivotGR", SetPivotGR);
		L.RegFunction("SetPivotTB", SetPivotTB);
		L.RegFunction("SetImgTextExcuteMethod", SetImgTextExcuteMethod);
		L.RegFunction("SetGetAtlas", SetGetAtlas);
		L.RegFunction("GetTextSize", GetTextSize);
		L.RegFunction("UiPoolSetClipOffset", UiPoolSetClipOffset);
		L.RegFunction("CanMoveUp", CanMoveUp);
		L.RegFunction("CanMoveDown", CanMoveDown);
		L.RegFunction("CanMoveLeft", CanMoveLeft);
		L.RegFunction("CanMoveRight", CanMoveRight);
		L.RegFunction("ScrollCanMove", ScrollCanMove);
		L.RegFunction("SetSpType", SetSpType);
		L.RegFunction("FollowTarget", FollowTarget);
		L.RegFunction("SetGrayByOther", SetGrayByOther);
		L.RegFunction("CalculateNextDepth", CalculateNextDepth);
		L.RegFunction("SetUIPosAboutTrans", SetUIPosAboutTrans);
		L.RegFunction("AddSp", AddSp);
		L.RegFunction("GetSaveStr", GetSaveStr);
		L.RegFunction("GetScreenWidth", GetScreenWidth);
		L.RegFunction("GetScreenHeight", GetScreenHeight);
		L.RegFunction("GetManualWidth", GetManualWidth);
		L.RegFunction("GetManualHeight", GetManualHeight);
		L.RegFunction("ResetPanel", ResetPanel);
		L.RegFunction("GetWidgetScale", GetWidgetScale);
		L.RegFunction("OnPlayDOTween", OnPlayDOTween);
		L.RegFunction("OnPlayDoMove", OnPlayDoMove);
		L.RegFunction("GetMousePositionY", GetMousePositionY);
		L.RegFunction("SetCParticles", SetCParticles);
		L.RegFunction("SetPlayerPrefsStr", SetPlayerPrefsStr);
		L.RegFunction("GetPlayerPrefsStr", GetPlayerPrefsStr);
		L.RegFunction("SetPlayerPrefsInt", SetPlayerPrefsInt);
		L.RegFunction("GetPlayerPrefsInt", GetPlayerPrefsInt);
		L.RegFunction("Login", Login);
		L.RegFunction("LoginOut", LoginOut);
		L.RegFunction("Pay", Pay);
		L.RegFunction("ExitGame", ExitGame);
		L.RegFunction("ZalleRoole", ZalleRoole);
		L.RegFunction("EnterGame", EnterGame);
		L.RegFunction("RoleLvUp", RoleLvUp);
		L.RegFunction("PaySuccess", PaySuccess);
		L.RegFunction("GetChannelID", GetChannelID);
		L.RegFunction("GetMd5", GetMd5);
		// Closes the table opened by BeginStaticLibs; functions registered after this line would
		// not land in "C2S".
		L.EndStaticLibs();
	}
	
	/// <summary>
	/// Lets native Lua call this static method through a function pointer on ahead-of-time compiled
	/// platforms such as IL2CPP, where an unmarked managed callback cannot be invoked from native
	/// code.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Removeindex(IntPtr L)
	{
		try
		{
			// Any argument count other than exactly one raises an exception, which the catch below
			// turns into a Lua error.
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber yields a double and the cast truncates toward zero, so a Lua value
			// of 2.9 arrives as 2 and -1.5 as -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			C2S.Removeindex(arg0);
			// Returning 0 tells Lua this call leaves no results on the stack.
			return 0;
		}
		catch (Exception e)
		{
			// Converts the exception into a Lua error so that Lua sees a normal script error, and
			// returns the value Lua expects from a failed C function.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToArray(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Raises an error if argument 1 is not a Lua table, so C2S.ToArray is never reached
			// with a non-table value.
			LuaTable arg0 = ToLua.CheckLuaTable(L, 1);
			object[] o = C2S.ToArray(arg0);
			ToLua.Push(L, o);
			// One value, the converted array, was pushed above, so the count returned is 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetUICB(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Only a Lua function is accepted here; any other type raises an error before
			// C2S.GetUICB runs.
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
			Delegate o = C2S.GetUICB(arg0);
			// The delegate goes back to Lua as a C# object, so Lua can later pass it to C# APIs
			// that expect a delegate.
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ListenOnUIGoClickCall(IntPtr L)
	{
		try
		{
			// This method is overloaded by argument count: the number of values on the stack picks
			// the branch below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				CAction<System.String> arg0 = (CAction<System.String>)ToLua.CheckDelegate<CAction<System.String>>(L, 1);
				// With one argument the flag defaults to true, so ListenOnUIGoClickCall(f) behaves
				// like ListenOnUIGoClickCall(f, true).
				C2S.ListenOnUIGoClickCall(arg0, true);
				return 0;
			}
			else if (count == 2)
			{
				CAction<System.String> arg0 = (CAction<System.String>)ToLua.CheckDelegate<CAction<System.String>>(L, 1);
				// The second argument must be a Lua boolean; a number or nil raises an error
				// rather than being coerced.
				bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
				C2S.ListenOnUIGoClickCall(arg0, arg1);
				return 0;
			}
			// Reached with zero or three or more arguments; it raises a Lua error naming the
			// method instead of calling C2S.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ListenOnUIGoClickCall");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
