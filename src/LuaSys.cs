/*
 * Runs the Lua side of the scripting layer. Start builds one LuaState, points its script loader at
 * ReadScript and registers the exported wrappers. CreateScript hands out LuaScript objects, which
 * load their module lazily on their first Call. ReadScript reads from the local Lua folder when
 * Global.IsLocalLua is set; otherwise it looks a file name up in the Lua bundle table and reads it
 * from an AssetBundle as a TextAsset, caching both the table and each bundle. Exit disposes the
 * state, and a later Start builds a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LuaInterface;
using PrineTia;

/// <summary>
/// Lua脚本系统：持有LuaState，注册C#导出接口，从Lua资源包(或本地目录)加载脚本
/// </summary>
[Singleton]
[InjectFlag(key = typeof(IScriptSys), isSingleton = true)]
public class LuaSys : MonoInstance<LuaSys>, IScriptSys
{
    /// <summary>
    /// 本地Lua脚本目录(Global.IsLocalLua时使用)
    /// </summary>
    public static string LocalLuaPath = Application.dataPath + "/Lua";

    private LuaState _lua;

    private Dictionary<string, LuaAssetBundleTableItem> _luaItems;

    /// <summary>
    /// 已加载的Lua资源包(按包名)，每个包只读取一次
    /// </summary>
    private readonly Dictionary<string, AssetBundle> _luaBundles = new Dictionary<string, AssetBundle>();

    public LuaState lua { get { return _lua; } }

    protected LuaSys()
    {
        enableUpdate = false;
    }

    /// <summary>
    /// 启动Lua虚拟机，注册导出接口后回调
    /// </summary>
    public void Start(CAction call)
    {
        if (_lua == null)
        {
            _lua = new LuaState();
            _lua.ScriptLoader = ReadScript;
            // Wrappers register inside the global module, with UIGrid_SortingWrap nested in a
            // UIGrid module; the two EndModule calls must match the two BeginModule calls.
            _lua.BeginModule(null);
            C2SWrap.Register(_lua);
            BMSymbolWrap.Register(_lua);
            _lua.BeginModule("UIGrid");
            UIGrid_SortingWrap.Register(_lua);
            _lua.EndModule();
            _lua.EndModule();
            DelegateFactory.Init();
            _lua.Start();
        }
        // The callback runs on every Start, even when the state already exists.
        if (call != null) call();
    }

    public void CreateScript(string path, ref IScript script)
    {
        script = new LuaScript(path);
    }

    public void Exit()
    {
        if (_lua != null)
        {
            _lua.Dispose();
            _lua = null;
        }
    }

    public void ThrowException(Exception e)
    {
        log.Exception(e);
    }

    public void GC()
    {
        if (_lua != null) _lua.LuaGC(LuaGCOptions.LUA_GCCOLLECT);
    }

    /// <summary>
    /// 读取脚本("a/b.lua")：本地模式读本地目录，否则按Lua资源表从Lua资源包读取
    /// </summary>
    private byte[] ReadScript(string fileName)
    {
        if (Global.IsLocalLua)
        {
            var path = Path.Combine(LocalLuaPath, fileName);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        // The table is built only once. If it cannot be loaded, nothing is cached and the next
        // read tries again. A later item with the same objectName replaces an earlier one.
        if (_luaItems == null)
        {
            var table = ResourceMgr.Instance.LoadLuaAssetBundle();
            if (table == null || table.tableList == null) return null;
            _luaItems = new Dictionary<string, LuaAssetBundleTableItem>();
            foreach (var item in table.tableList)
            {
                _luaItems[item.objectName] = item;
            }
        }

        LuaAssetBundleTableItem luaItem;
        if (!_luaItems.TryGetValue(fileName, out luaItem)) return null;
        AssetBundle bundle;
        // Each bundle is loaded on first use and then kept; a failed load is not cached, so it is
        // tried again next time.
        if (!_luaBundles.TryGetValue(luaItem.assetBundleName, out bundle))
        {
            bundle = ResourceMgr.Instance.LoadLuaAssetBundle(luaItem.assetBundleName);
            if (bundle == null) return null;
            _luaBundles[luaItem.assetBundleName] = bundle;
        }
        var text = bundle.LoadAsset<TextAsset>(luaItem.assetName);
        return text != null ? text.bytes : null;
    }

    /// <summary>
    /// 绑定脚本路径的Lua脚本：路径对应的模块返回一张表，函数以表为self调用
    /// </summary>
    private class LuaScript : IScript
    {
        private readonly string _path;
        private LuaTable _table;

        public LuaScript(string path)
        {
            _path = path;
        }

        public bool isInit { get; private set; }

        public void Init()
        {
            var lua = Inst._lua;
            // Without a live state Init does nothing. A Require that throws or returns something
            // other than a table leaves isInit false, so the next Call tries again.
            if (isInit || lua == null) return;
            try
            {
                _table = lua.Require(_path) as LuaTable;
                isInit = _table != null;
            }
            catch (Exception e)
            {
                log.Exception(e);
            }
        }

        public object[] Call(string func, params object[] args)
        {
            // A table whose state is no longer alive is dropped and required again before use.
            if (_table != null && !_table.IsAlive) Reset();
            if (!isInit) Init();
            if (_table == null) return null;
            var fn = _table.GetLuaFunction(func);
            if (fn == null) return null;
            var list = new object[(args == null ? 0 : args.Length) + 1];
            // The module table goes first as self, matching Lua's colon call: Call("Open", x) runs
            // table:Open(x).
            list[0] = _table;
            if (args != null) Array.Copy(args, 0, list, 1, args.Length);
            try
            {
                return fn.LazyCall(list);
            }
            catch (Exception e)
            {
                // Errors inside the Lua function are logged and give a null result, the same as a
                // missing function.
                log.Exception(e);
                return null;
            }
        }

        public void Reset()
        {
            isInit = false;
            _table = null;
        }
    }
}
