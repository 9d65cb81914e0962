/*
 * Holds process-wide services, each created from CLR's type creator when this class is first
 * initialised, plus mutable timer ids and the constants and paths for resource and Lua bundles.
 * Because the initializers read CLR.__Creator__, they depend on CLR's static constructor having
 * succeeded.
 */
using UnityEngine;
using PrineTia;

/// <summary>
/// 全局类型定义
/// </summary>
public static class Global
{
    #region 系统接口
    
    public static readonly IEventSys __EventSys__ = CLR.__Creator__.Create<IEventSys>();

    public static readonly IActionSys __ActionSys__ = CLR.__Creator__.Create<IActionSys>();

    public static readonly IThreadSys __ThreadSys__ = CLR.__Creator__.Create<IThreadSys>();

    public static readonly ITimerSys __TimerSys__ = CLR.__Creator__.Create<ITimerSys>();

    public static readonly IHttpSys __HttpSys__ = CLR.__Creator__.Create<IHttpSys>();

    public static readonly ISessionSys __SessionSys__ = CLR.__Creator__.Create<ISessionSys>();

    public static readonly ILoadSys __LoadSys__ = CLR.__Creator__.Create<ILoadSys>();

    public static readonly IConfigSys __ConfigSys__ = CLR.__Creator__.Create<IConfigSys>();

    /// <summary>
    /// Entity.scriptPath uses this to create scripts, so entities that attach scripts rely on it.
    /// </summary>
    public static readonly IScriptSys __ScriptSys__ = CLR.__Creator__.Create<IScriptSys>();

    #endregion 系统接口


    #region 全局定时器

    /// <summary>
    /// Mutable statics that stay at zero until assigned.
    /// </summary>
    public static long G_TIMER_INDEX_1;

    public static long G_TIMER_INDEX_30;

    public static long G_TIMER_INDEX_600;

    public static long G_TIMER_INDEX_3600;
    #endregion

    #region 版本更新

    public const string ExtName                     = ".lykd"; // 资源文件后缀名

    public const string RES_DATA_TABLE              = "resourecesdatatable.lykd"; // 资源数据表格——在plist中访问单个资源时不完美.plist文件需要扩展为.lykd类型

    public const string VERSION_DATA_TABLE          = "HotUpdateAbFileContent"; // 版本数据表格

    #region C# Resources

    public static       bool   IsLocalRes           = false;

    private const       string AssetBundlesFolderName = "AssetBundles/Android"; // CS

    /// <summary>
    /// Built from Application.dataPath when the class is initialised, so it stays fixed for the run
    /// unless reassigned.
    /// </summary>
    public static       string AssetBundlePath      = Application.dataPath + "!assets/" + AssetBundlesFolderName; // CS

    /// <summary>
    /// Writable location under Unity's persistent data path.
    /// </summary>
    public static       string AssetBundlePersistentPath = Application.persistentDataPath + "/files";

    #endregion

    #region Lua Resources

    public const        string LUA_DATA_TABLE       = "luadatatable.lykd"; // 资源数据表格

    public static       bool   IsLocalLua           = false;

    private const       string AssetBundleLuaFolderName = "Lua/Android"; // LUA

    public static       string AssetBundleLuaPath   = Application.dataPath + "!assets/" + AssetBundleLuaFolderName; // LUA

    #endregion

    #region 在线服务器

    public static       string ResUpdateFile        = "/Test/Android";

    #endregion

    #endregion
}
