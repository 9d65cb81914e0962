/*
 * Holds shared type constants and lenient helpers: number-type checks, conversions that give a
 * default or null instead of throwing, null/empty checks, and IScript calls that accept a null
 * script. To<T> passes its work to the non-generic To, which tries enum parsing, then a "1"/"0"
 * boolean shortcut, then Convert.ChangeType under the invariant culture.
 */
using System;
using System.Globalization;

/// <summary>
/// 公共扩展方法及常用类型常量
/// </summary>
public static class Extends
{
    public static readonly Type C_OBJ_TYPE = typeof(object);
    public static readonly Type C_BOOL_TYPE = typeof(bool);
    public static readonly Type C_STRING_TYPE = typeof(string);

    /// <summary>
    /// 是否数值类型
    /// </summary>
    public static bool IsNumber(Type type)
    {
        // Enums are rejected first because Type.GetTypeCode reports an enum's underlying integer
        // code, so an enum such as GameFSMState would otherwise count as Int32; Char and Boolean
        // are not treated as numbers.
        if (type == null || type.IsEnum) return false;
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Byte:
            case TypeCode.SByte:
            case TypeCode.Int16:
            case TypeCode.UInt16:
            case TypeCode.Int32:
            case TypeCode.UInt32:
            case TypeCode.Int64:
            case TypeCode.UInt64:
            case TypeCode.Single:
            case TypeCode.Double:
            case TypeCode.Decimal:
                return true;
        }
        return false;
    }

    /// <summary>
    /// 类型转换，失败时返回默认值
    /// </summary>
    public static T To<T>(this object obj, T def = default(T))
    {
        // Null never matches here, so a null obj always ends as def; for example "abc".To<int>(7)
        // fails to convert, gets null back and returns 7.
        if (obj is T) return (T)obj;
        var ret = To(obj, typeof(T));
        return ret is T ? (T)ret : def;
    }

    /// <summary>
    /// 类型转换，失败时返回null
    /// </summary>
    public static object To(this object obj, Type type)
    {
        if (obj == null || type == null) return null;
        if (type.IsInstanceOfType(obj)) return obj;
        try
        {
            if (type.IsEnum)
            {
                var str = obj as string;
                // Strings are parsed by member name, ignoring case, so "login" gives
                // GameFSMState.Login. Other values go through Int64, so 4 gives the same member.
                if (str != null) return Enum.Parse(type, str, true);
                return Enum.ToObject(type, Convert.ToInt64(obj, CultureInfo.InvariantCulture));
            }
            // Only the exact trimmed strings "1" and "0" are handled here; other text such as
            // "True" falls through to Convert.ChangeType.
            if (type == C_BOOL_TYPE && obj is string)
            {
                var s = ((string)obj).Trim();
                if (s == "1") return true;
                if (s == "0") return false;
            }
            return Convert.ChangeType(obj, type, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            // Any parse or cast failure becomes null, which To<T> then turns into its default.
            return null;
        }
    }

    public static bool IsNullOrEmpty(this string str)
    {
        return string.IsNullOrEmpty(str);
    }

    public static bool IsNullOrEmpty<T>(this T[] array)
    {
        return array == null || array.Length == 0;
    }

    /// <summary>
    /// 空安全的脚本调用：脚本为空时返回null
    /// </summary>
    public static object[] CallEx(this IScript script, string func, params object[] args)
    {
        return script == null ? null : script.Call(func, args);
    }

    /// <summary>
    /// 空安全的脚本调用(回调形式)：回调作为第一个参数传给脚本函数
    /// </summary>
    public static object[] CallEx(this IScript script, string func, RAction<object[], object> callback, params object[] args)
    {
        if (script == null) return null;
        // The callback takes slot 0, ahead of the caller's arguments: args (a, b) become
        // [callback, a, b], and null args give just [callback].
        var list = new object[(args == null ? 0 : args.Length) + 1];
        list[0] = callback;
        if (args != null) System.Array.Copy(args, 0, list, 1, args.Length);
        return script.Call(func, list);
    }

    /// <summary>
    /// 空安全的脚本重置
    /// </summary>
    public static void ResetEx(this IScript script)
    {
        if (script != null) script.Reset();
    }
}
