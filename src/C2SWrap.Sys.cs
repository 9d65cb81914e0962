// The project's own Lua wrappers: the C2SWrap functions for the C2S system bridges in C2S.Sys.cs
// (session, http, events, scenes, timers, time helpers) that C2SWrap.Register names.
using System;
using LuaInterface;

public partial class C2SWrap
{
	/// <summary>
	/// Lua calls each of these through a native function pointer; the return value is the number
	/// of results pushed. Optional arguments are chosen by argument count, as in the other parts.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Connect(IntPtr L)
	{
		try
		{
			// lua_gettop returns how many arguments Lua passed, because the stack of this call
			// starts with only its arguments; the branch below is chosen by that count alone.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				string ip = ToLua.CheckString(L, 1);
				// luaL_checknumber raises a Lua error for a value that is not a number, and the
				// cast to int truncates toward zero, so a port of 8080.9 arrives as 8080.
				int port = (int)LuaDLL.luaL_checknumber(L, 2);
				C2S.Connect(ip, port);
				return 0;
			}
			else if (count == 3)
			{
				string ip = ToLua.CheckString(L, 1);
				int port = (int)LuaDLL.luaL_checknumber(L, 2);
				// The callback gets one boolean: whether the link was made.
				LuaFunction call = ToLua.CheckLuaFunction(L, 3);
				// The callback overload of the bridge is used only when a third argument is
				// present; with two arguments no function is passed at all.
				C2S.Connect(ip, port, call);
				return 0;
			}
			// Any other count, zero or four arguments for instance, raises a Lua error carrying
			// this message.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Connect");
		}
		catch (Exception e)
		{
			// An exception thrown inside the bridge becomes a Lua error through toluaL_exception
			// rather than being left as a .NET exception crossing the native callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One argument sends the Lua string's bytes as they are; three build one message frame
			// (code, message id, body).
			if (count == 1)
			{
				// The single argument is read as a byte array by CheckByteBuffer and handed to the
				// one-argument bridge overload as it is; no code or id is added here.
				byte[] bytes = ToLua.CheckByteBuffer(L, 1);
				C2S.Send(bytes);
				return 0;
			}
			else if (count == 3)
			{
				// In the three-argument form the code and message id are numbers truncated to int,
				// so a code of 3.7 is sent as 3; the body is still read as bytes.
				int code = (int)LuaDLL.luaL_checknumber(L, 1);
				int msgID = (int)LuaDLL.luaL_checknumber(L, 2);
				byte[] body = ToLua.CheckByteBuffer(L, 3);
				C2S.Send(code, msgID, body);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Send");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SessionClose(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error when any argument is given, so SessionClose(x)
			// fails instead of ignoring x.
			ToLua.CheckArgsCount(L, 0);
			C2S.SessionClose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSessionConnected(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = C2S.IsSessionConnected();
			// One boolean is pushed and 1 is returned, which tells Lua to take exactly that one
			// value as the call's result.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HttPost(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The callback gets (state, response): state 2 is a finished request.
			if (count == 2)
			{
				string url = ToLua.CheckString(L, 1);
				LuaFunction call = ToLua.CheckLuaFunction(L, 2);
				C2S.HttPost(url, call);
				return 0;
			}
			else if (count == 3)
			{
				// The order is url, callback, then body: the function sits in the second slot in
				// every form, ahead of the data.
				string url = ToLua.CheckString(L, 1);
				LuaFunction call = ToLua.CheckLuaFunction(L, 2);
				string data = ToLua.CheckString(L, 3);
				C2S.HttPost(url, call, data);
				return 0;
			}
			else if (count == 4)
			{
				string url = ToLua.CheckString(L, 1);
				LuaFunction call = ToLua.CheckLuaFunction(L, 2);
				string data = ToLua.CheckString(L, 3);
				// The fourth argument must be a boolean and is passed on as isKv; the shorter
				// forms call overloads without that flag.
				bool isKv = LuaDLL.luaL_checkboolean(L, 4);
				C2S.HttPost(url, call, data, isKv);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.HttPost");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HttpGet(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same argument layout as HttPost without the four-argument flag form, so HttpGet(url,
			// f, data, true) falls through to the error.
			if (count == 2)
			{
				string url = ToLua.CheckString(L, 1);
				LuaFunction call = ToLua.CheckLuaFunction(L, 2);
				C2S.HttpGet(url, call);
				return 0;
			}
			else if (count == 3)
			{
				string url = ToLua.CheckString(L, 1);
				LuaFunction call = ToLua.CheckLuaFunction(L, 2);
				string data = ToLua.CheckString(L, 3);
				C2S.HttpGet(url, call, data);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.HttpGet");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int On(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Off must be given the same function, sender and priority that On was given.
			if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.On(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				// ToVarObject reads whatever value sits at index 3 without a type check, so the
				// sender may be a table, a string or a number.
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.On(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				// The priority is truncated to int: 1.9 and 1.0 both reach the bridge as 1.
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
				C2S.On(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.On");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Off(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Reads its arguments exactly as On does, form for form, so an Off call can repeat the
			// On call's arguments.
			if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.Off(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.Off(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
				C2S.Off(arg0, arg1, arg2, arg3);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Off");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Trigger(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Every argument after the event id is handed on as event data, any Lua value.
			if (count >= 1)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				// The array holds count - 1 values; Trigger(5) alone yields an empty array, not
				// null.
				object[] args = new object[count - 1];
				for (int i = 0; i < args.Length; i++)
				{
					// Slot i comes from stack index i + 2 because index 1 is the id: Trigger(5,
					// "a", t) fills args with "a" and then t.
					args[i] = ToLua.ToVarObject(L, i + 2);
				}
				C2S.Trigger(arg0, args);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Trigger");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Capture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Capture has two forms, an id plus a function, or an id, a function and an extra
			// value; any other count reaches the error below.
			if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.Capture(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.Capture(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Capture");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnCapture(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Same layout as Capture, so the arguments given to Capture can be repeated here.
			if (count == 2)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.UnCapture(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				object arg2 = ToLua.ToVarObject(L, 3);
				C2S.UnCapture(arg0, arg1, arg2);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.UnCapture");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeScene(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// One argument is the scene name alone; two add a callback; three or more add a window
			// id and any trailing values.
			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				C2S.ChangeScene(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.ChangeScene(arg0, arg1);
				return 0;
			}
			else if (count >= 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				// Once there are three arguments the window id is required and must be a number;
				// it is truncated to int.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				// Arguments after the window id go to that window when it opens.
				object[] wargs = new object[count - 3];
				for (int i = 0; i < wargs.Length; i++)
				{
					// Index i + 4 skips the name, the callback and the window id: ChangeScene("s",
					// f, 2) gives an empty wargs, and ChangeScene("s", f, 2, x, y) gives x and y.
					wargs[i] = ToLua.ToVarObject(L, i + 4);
				}
				C2S.ChangeScene(arg0, arg1, arg2, wargs);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ChangeScene");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeSceneNoLoading(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Reads its arguments exactly like ChangeScene; only the bridge method it calls
			// differs.
			if (count == 1)
			{
				string arg0 = ToLua.CheckString(L, 1);
				C2S.ChangeSceneNoLoading(arg0);
				return 0;
			}
			else if (count == 2)
			{
				string arg0 = ToLua.CheckString(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				C2S.ChangeSceneNoLoading(arg0, arg1);
				return 0;
			}
			else if (count >= 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				LuaFunction arg1 = ToLua.CheckLuaFunction(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				object[] wargs = new object[count - 3];
				for (int i = 0; i < wargs.Length; i++)
				{
					wargs[i] = ToLua.ToVarObject(L, i + 4);
				}
				C2S.ChangeSceneNoLoading(arg0, arg1, arg2, wargs);
				return 0;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.ChangeSceneNoLoading");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Timer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// A single number stops the timer with that index; otherwise the function and its
			// interval register a new timer and its index is returned.
			if (count == 1 && LuaDLL.lua_type(L, 1) == LuaTypes.LUA_TNUMBER)
			{
				// The type test keeps a lone function out of this branch, and since no other
				// branch takes a count of 1, Timer(f) raises the error. The index is truncated to
				// long, so 3.9 stops timer 3.
				long index = (long)LuaDLL.luaL_checknumber(L, 1);
				bool o = C2S.Timer(index);
				LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				// The interval is narrowed from double to float, so values that need more than
				// about seven significant digits lose precision.
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				long o = C2S.Timer(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3)
			{
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				// The third number is also narrowed to float and passed to the bridge in third
				// position.
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				long o = C2S.Timer(arg0, arg1, arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4)
			{
				LuaFunction arg0 = ToLua.CheckLuaFunction(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				// Each extra number keeps its position: Timer(f, a, b, c) passes a, b and c to the
				// four-argument overload in that order.
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				long o = C2S.Timer(arg0, arg1, arg2, arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to method: C2S.Timer");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Cale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Exactly one argument is allowed; a fractional count is truncated, so 90.5 seconds is
			// passed as 90.
			long seconds = (long)LuaDLL.luaL_checknumber(L, 1);
			int[] o = C2S.Cale(seconds);
			// Four results: days, hours, minutes, seconds.
			for (int i = 0; i < o.Length; i++)
			{
				LuaDLL.lua_pushinteger(L, o[i]);
			}
			// Returning o.Length keeps the result count equal to the number of values pushed,
			// whatever the array's length.
			return o.Length;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToShortTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The seconds are truncated to long before formatting; the formatted string is the
			// only result.
			long seconds = (long)LuaDLL.luaL_checknumber(L, 1);
			string o = C2S.ToShortTime(seconds);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToSeconds(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The time text goes to the bridge unchanged, and the parsed seconds come back as one
			// number.
			string time = ToLua.CheckString(L, 1);
			long o = C2S.ToSeconds(time);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
