/// <summary>
/// Exposes BMSymbol to Lua through the LuaInterface binding. Register builds a Lua class whose
/// names map to the static callbacks below. Each callback takes the raw Lua state pointer and reads
/// its arguments from the Lua stack, with the BMSymbol at index 1 and any values from index 2 on.
/// It then calls the matching BMSymbol member, pushes any result and returns how many values it
/// pushed. Each callback catches exceptions and hands them to toluaL_exception, so failures in
/// argument checks or in BMSymbol reach Lua as Lua errors; Register must run on a state before Lua
/// code can use any of these names.
/// </summary>
public class BMSymbolWrap
{
    /// <summary>
    /// Registration is bracketed: BeginClass opens a class for BMSymbol with System.Object as its
    /// base, every RegFunction and RegVar call in between adds an entry to that open class, and
    /// EndClass closes it, so new entries must go between the two.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(BMSymbol), typeof(System.Object));        
        L.RegFunction("MarkAsChanged", MarkAsChanged);
        L.RegFunction("Validate", Validate);
        L.RegFunction("Set", Set);
        // Lua builds instances with BMSymbol.New(), which is routed to _CreateBMSymbol rather than
        // to a method named New.
        L.RegFunction("New", _CreateBMSymbol);
        // The __tostring metamethod uses the shared op_ToString helper, so tostring(sym) in Lua
        // goes through the binding's generic conversion.
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.RegVar("sequence", get_sequence, set_sequence);
        L.RegVar("spriteName", get_spriteName, set_spriteName);
        L.RegVar("index", get_index, set_index);
        L.RegVar("symbolName", get_symbolName, set_symbolName);
        // Passing null as the setter registers no write callback, so length, offsetX, offsetY,
        // width, height, advance, uvRect and color can only be read from Lua.
        L.RegVar("length", get_length, null);
        L.RegVar("offsetX", get_offsetX, null);
        L.RegVar("offsetY", get_offsetY, null);
        L.RegVar("width", get_width, null);
        L.RegVar("height", get_height, null);
        L.RegVar("advance", get_advance, null);
        L.RegVar("uvRect", get_uvRect, null);
        L.RegVar("color", get_color, null);
        // Like sequence, spriteName, index and symbolName, isTopAlignment gets both a getter and a
        // setter and can be assigned from Lua.
        L.RegVar("isTopAlignment", get_isTopAlignment, set_isTopAlignment);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks this static method as a callback that native Lua code calls through a
    /// LuaCSFunction pointer, which ahead-of-time compiled Mono builds need; every callback below
    /// carries it.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateBMSymbol(System.IntPtr L)
    {
        try
        {
            // lua_gettop returns the number of arguments on the stack. Only a call with zero
            // arguments builds an object, so BMSymbol.New() works while BMSymbol.New(1) raises the
            // invalid-arguments error.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                BMSymbol obj = new BMSymbol();
                LuaInterface.ToLua.PushObject(L, obj);
                // Returning 1 tells Lua that one value, the new object pushed above, is the
                // result.
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: BMSymbol.New");
            }
        }
        catch (System.Exception e)
        {
            // The caught exception is turned into a Lua error for the calling script; the returned
            // value goes back to Lua as this callback's result.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int MarkAsChanged(System.IntPtr L)
    {
        try
        {
            // The only argument is the object itself, so Lua must call sym:MarkAsChanged() with a
            // colon; a missing or extra argument fails the count check.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            BMSymbol o = (BMSymbol)LuaInterface.ToLua.CheckObject<BMSymbol>(L, 1);
            o.MarkAsChanged();
            // Returning 0 means the call yields no values to Lua.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Validate(System.IntPtr L)
    {
        try
        {
            // Two arguments: the BMSymbol as self plus one UIAtlas, as in sym:Validate(atlas).
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            BMSymbol o = (BMSymbol)LuaInterface.ToLua.CheckObject<BMSymbol>(L, 1);
            // The atlas is checked with the non-generic CheckObject overload that takes a Type. A
            // value of the wrong type throws here and is reported by the catch block.
            UIAtlas arg0 = (UIAtlas)LuaInterface.ToLua.CheckObject(L, 2, typeof(UIAtlas));
            bool o2 = o.Validate(arg0);
            // The boolean from Validate is pushed as the single Lua result.
            LuaInterface.LuaDLL.lua_pushboolean(L, o2);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Set(System.IntPtr L)
    {
        try
        {
            // Five arguments: self followed by four numbers, in the order they are passed to Set.
            LuaInterface.ToLua.CheckArgsCount(L, 5);
            BMSymbol o = (BMSymbol)LuaInterface.ToLua.CheckObject<BMSymbol>(L, 1);
            // luaL_checknumber yields a double and the cast to Int32 drops the fraction toward
            // zero, so 3.7 arrives as 3 and -2.5 as -2; the same holds for the other three
            // numbers.
            System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
            System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
            System.Int32 arg3 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
            o.Set(arg0, arg1, arg2, arg3);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_sequence(System.IntPtr L)
    {
        // o is declared before the try so the catch block can pass it, with the nil-index message,
        // to toluaL_exception. When index 1 holds nil, o stays null and reading obj.sequence
        // throws.
        object o = null;
        try
        {
            // Getters use ToObject rather than CheckObject and do no argument-count check. A value
            // of the wrong type fails at the cast on the next line, and that failure is caught
            // below.
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            string ret = obj.sequence;
            // The string property is pushed as a Lua string and returned as the one result.
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sequence on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_spriteName(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            string ret = obj.spriteName;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteName on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_index(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.index;
            // Int32 properties such as index are pushed with lua_pushinteger, so Lua receives
            // integer values.
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index index on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_symbolName(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            string ret = obj.symbolName;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index symbolName on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_length(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.length;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index length on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_offsetX(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.offsetX;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offsetX on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_offsetY(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.offsetY;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index offsetY on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_width(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.width;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index width on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_height(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.height;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index height on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_advance(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Int32 ret = obj.advance;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index advance on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_uvRect(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            UnityEngine.Rect ret = obj.uvRect;
            // uvRect is a UnityEngine.Rect struct and goes through PushValue, so Lua gets a value
            // of the Rect rather than a reference into the symbol.
            LuaInterface.ToLua.PushValue(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index uvRect on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_color(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            UnityEngine.Color ret = obj.color;
            // color uses the Push overload for UnityEngine.Color; like every getter here it
            // returns exactly one value.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index color on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_isTopAlignment(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            System.Boolean ret = obj.isTopAlignment;
            // The boolean property is pushed with lua_pushboolean, as in Validate.
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isTopAlignment on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_sequence(System.IntPtr L)
    {
        object o = null;
        try
        {
            // Setters read the target object from index 1 and the new value from index 2, matching
            // an assignment like sym.sequence = value.
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            // CheckString checks argument 2 before anything is assigned. If it fails, the
            // exception goes to the catch block and the property keeps its old value.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.sequence = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sequence on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_spriteName(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.spriteName = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteName on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_index(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            // The Lua number is truncated toward zero before it is stored, so sym.index = 4.9
            // stores 4.
            System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.index = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index index on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_symbolName(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            // symbolName is assigned directly with no further checks in this callback; any
            // checking lies in BMSymbol's own property.
            obj.symbolName = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index symbolName on a nil value");
        }
    }
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_isTopAlignment(System.IntPtr L)
    {
        object o = null;
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            BMSymbol obj = (BMSymbol)o;
            // luaL_checkboolean reads argument 2 as a boolean before the assignment.
            System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.isTopAlignment = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            // A null target or a failed argument check ends here with the isTopAlignment nil-index
            // message and the object left unchanged.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isTopAlignment on a nil value");
        }
    }
}
