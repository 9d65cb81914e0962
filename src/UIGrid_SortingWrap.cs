/// <summary>
/// Makes the UIGrid.Sorting enum usable from Lua. Register builds an enum table with five read-only
/// values and an IntToEnum function, then installs CheckType and Push as this enum's type-check and
/// push hooks for other bindings. Each getter pushes its boxed value and returns 1, the count of
/// Lua results.
/// </summary>
public class UIGrid_SortingWrap
{
	public UIGrid_SortingWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UIGrid.Sorting));
		// No setter is passed, so Lua gets only a getter for each value.
		L.RegVar("None", get_None, null);
		L.RegVar("Alphabetic", get_Alphabetic, null);
		L.RegVar("Horizontal", get_Horizontal, null);
		L.RegVar("Vertical", get_Vertical, null);
		L.RegVar("Custom", get_Custom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are set after EndEnum, so generic code checks and pushes UIGrid.Sorting
		// through CheckType and Push.
		LuaInterface.TypeTraits<UIGrid.Sorting>.Check = CheckType;
		LuaInterface.StackTraits<UIGrid.Sorting>.Push = Push;
	}
	static void Push(System.IntPtr L, UIGrid.Sorting arg)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)arg);
	}
	static bool CheckType(System.IntPtr L, int pos)
	{
		return LuaInterface.TypeChecker.CheckEnumType(typeof(UIGrid.Sorting), L, pos);
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_None(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UIGrid.Sorting.None);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Alphabetic(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UIGrid.Sorting.Alphabetic);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Horizontal(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UIGrid.Sorting.Horizontal);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Vertical(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UIGrid.Sorting.Vertical);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Custom(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, (System.Enum)UIGrid.Sorting.Custom);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// lua_tonumber gives a double, and the int cast truncates toward zero, so 2.7 becomes 2.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// The enum cast does not check that the number names a defined member, so 9 gives a
		// Sorting holding 9.
		UIGrid.Sorting o = (UIGrid.Sorting)arg0;
		LuaInterface.ToLua.Push(L, (System.Enum)o);
		return 1;
	}
}
