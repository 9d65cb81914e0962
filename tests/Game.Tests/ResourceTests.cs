/*
 * Tests ResourceMgr's asset-bundle loading, pooling and release against test bundles. The static
 * constructor finds the repository folder, copies the shader bundle, the test bundles and the
 * resource table into the packaged Android folder, and runs Init once while capturing its error
 * logs. Tests then load through the singleton and use reflection on its private caches to check
 * use counts and tags. Objects that tests create are destroyed at the end so that later tests see
 * the caches in a known state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ResourceTests
{
    /// <summary>
    /// Data is the folder of test bundles in the repository; Packed is the packaged Android bundle
    /// folder that ResourceMgr reads.
    /// </summary>
    static readonly string Data, Packed;
    static readonly List<string> InitErrors = new List<string>();

    static ResourceTests()
    {
        Packed = Path.Combine(World.StreamingAssets, "AssetBundles", "Android");
        var dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
        Data = Path.Combine(dir, "tests", "Game.Tests", "Data", "Resources");
        Directory.CreateDirectory(Packed);
        File.Copy(Path.Combine(dir, "StreamingAssets", "AssetBundles", "Android", "shader.lykd"), Path.Combine(Packed, "shader.lykd"), true);
        foreach (var f in new[] { "res_common.lykd", "res_ui.lykd", "res_skin.lykd", "resourecesdatatable.telrevo" })
            File.Copy(Path.Combine(Data, f), Path.Combine(Packed, f), true);
        // Init runs only once, here. Its errors are kept for the first test, which expects one of
        // them.
        InitErrors.AddRange(Errors(() => ResourceMgr.Instance.Init()));
    }

    static List<string> Errors(Action run)
    {
        var errors = new List<string>();
        // Only Error-level messages are kept. The handler is removed in finally, so it is gone
        // even when run throws.
        Application.LogCallback cb = (m, s, t) => { if (t == LogType.Error) errors.Add(m); };
        Application.logMessageReceived += cb;
        try { run(); } finally { Application.logMessageReceived -= cb; }
        return errors;
    }

    /// <summary>
    /// Reads a private instance field by name; the tests use it to look inside ResourceMgr and its
    /// caches.
    /// </summary>
    static object F(object o, string n) { return o.GetType().GetField(n, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }

    // How many cached roots use the bundle (AssetCacheMgr's count).
    static int Uses(string bundle)
    {
        // assetBundleCacheDic is keyed by the bundle's full path, which is why the name goes
        // through GetAssetBundlePath first.
        var dic = (IDictionary)F(F(ResourceMgr.Instance, "cacheMgr"), "assetBundleCacheDic");
        return (int)F(dic[ResourceMgr.Instance.GetAssetBundlePath(bundle)], "useCount");
    }

    [Fact]
    public void Init_reads_the_table_and_loads_by_path_and_name_with_dependencies_first()
    {
        // Init must have logged the error quoted here for UI/panel2.
        Assert.Contains(InitErrors, e => e.Contains("存在同资源名的资源UI/panel2"));
        var rm = ResourceMgr.Instance;
        var panel = rm.LoadGoResourceSync("UI/panel");
        Assert.Equal("panel", panel.name);
        Assert.NotNull(panel.transform.Find("label"));
        // The panel's texture named icon comes from a dependency, so finding it shows the
        // dependency was loaded with the panel.
        Assert.Equal("icon", panel.GetComponent<UITexture>().mainTexture.name);
        // "hud" is looked up by bare name rather than by path.
        var hud = rm.LoadGoResourceSync("hud");
        Assert.Equal("hud", hud.name);
        Assert.NotSame(panel, hud);
        GameObject.Destroy(panel);
        GameObject.Destroy(hud);
        // Destroy takes effect at the end of a frame, so one frame is pumped before the next test
        // runs.
        World.Frame();
    }

    [Fact]
    public void Texture_and_audio_load_sync_and_a_released_root_is_unloaded()
    {
        var rm = ResourceMgr.Instance;
        var ui = new GameObject("tex").AddComponent<UITexture>();
        var tex = rm.LoadTextureSync("Tex/icon", ui);
        Assert.Same(tex, ui.mainTexture);
        Assert.Equal(1.5f, rm.LoadAudioSync("Snd/click").length);
        // Once the texture is released, the next load must give a new object, which shows the root
        // was unloaded rather than kept in the cache.
        rm.ReleaseTexture(tex);
        var again = rm.LoadTextureSync("icon");
        Assert.NotNull(again);
        Assert.NotSame(tex, again);
        // Released by its path the same way.
        rm.ReleaseTexture("icon");
        Assert.NotSame(again, rm.LoadTextureSync("icon"));
        GameObject.Destroy(ui.gameObject);
    }

    [Fact]
    public void Pool_reuses_returned_objects_preloads_and_expires_idle_ones()
    {
        var rm = ResourceMgr.Instance;
        var a = rm.LoadGoResourceSync("UI/fx");
        // GcGo hides the instance and parents it under SpawnPool, and the next load of the same
        // path hands back that same object.
        rm.GcGo(a);
        Assert.False(a.activeSelf);
        Assert.Equal("SpawnPool", a.transform.parent.name);
        Assert.Same(a, rm.LoadGoResourceSync("UI/fx"));
        Assert.True(a.activeSelf);

        // Preloading puts a fresh instance in the pool, and the next load takes that one while a
        // is still in use.
        rm.PreloadGoResourceSync("UI/fx");
        var b = rm.LoadGoResourceSync("UI/fx");
        Assert.NotSame(a, b);
        Assert.Equal("SpawnPool", b.transform.parent.name);

        rm.GcGo(a);
        rm.GcGo(b.transform);
        // One 301-second frame lets the idle pooled objects expire, and the next frame completes
        // their destruction; !a and !b test Unity's destroyed-object check.
        World.Frame(301f);
        World.Frame();
        Assert.True(!a && !b);
    }

    [Fact]
    public void A_destroyed_instance_is_released_on_the_check_tick_after_a_scene_load()
    {
        SceneManager.LoadScene("ResourceTests", LoadSceneMode.Additive);
        // Six quarter-second frames after the additive scene load let the load finish before the
        // instance is created.
        for (int i = 0; i < 6; i++) World.Frame(0.25f);
        var tip = ResourceMgr.Instance.LoadGoResourceSync("UI/tip");
        int uses = Uses("res_ui.lykd");
        GameObject.Destroy(tip);
        // The use count of res_ui.lykd must fall by one within 5 s of simulated frames.
        // ReleaseObject then finds nothing left to release, because the check tick already did it.
        Assert.True(World.RunUntil(() => Uses("res_ui.lykd") == uses - 1, 5, 0.25f));
        Assert.Equal(0, ResourceMgr.Instance.ReleaseObject());
    }

    [Fact]
    public void Async_loads_are_queued_and_a_second_request_for_a_loading_path_waits_for_it()
    {
        var got = new List<GameObject>();
        ResourceMgr.Instance.LoadGoResourceAsync("UI/pop", o => got.Add((GameObject)o));
        ResourceMgr.Instance.LoadGoResourceAsync("UI/pop", o => got.Add((GameObject)o));
        // Nothing is delivered synchronously. The second request for the same path must still get
        // its own instance once the first load finishes.
        Assert.Empty(got);
        Assert.True(World.RunUntil(() => got.Count == 2));
        Assert.Equal("pop", got[0].name);
        Assert.NotSame(got[0], got[1]);
        got.ForEach(GameObject.Destroy);
    }

    [Fact]
    public void Async_and_pooled_spawns_tag_the_root_once_so_releasing_the_instance_clears_it()
    {
        var rm = ResourceMgr.Instance;
        GameObject go = null;
        rm.LoadGoResourceAsync("UI/pop", o => go = (GameObject)o);
        Assert.True(World.RunUntil(() => go != null));
        // gameObjectRootDic maps an instance id to the root it was spawned from. That root is the
        // key later checked in rootTagDic and in the cache.
        var root = ((IDictionary)F(rm, "gameObjectRootDic"))[go.GetInstanceID()];
        rm.GcGo(go);
        Assert.Same(go, rm.LoadGoResourceSync("UI/pop"));
        var other = rm.LoadGoResourceSync("UI/pop");
        GameObject.Destroy(go);
        GameObject.Destroy(other);
        World.Frame();
        // With both instances destroyed, ReleaseObject must clear the root's tag and its cache
        // entry.
        rm.ReleaseObject();
        Assert.False(((IDictionary)F(rm, "rootTagDic")).Contains(root));
        // The root itself leaves the cache with its last instance.
        Assert.False(((IDictionary)F(F(rm, "cacheMgr"), "rootObjectDataCacheDic")).Contains(root));
    }

    [Fact]
    public void An_async_load_that_fails_and_whose_sync_fallback_fails_calls_back_with_null()
    {
        bool called = false;
        UnityEngine.Object got = null;
        ResourceMgr.Instance.LoadGoResourceAsync("UI/none", o => { called = true; got = o; });
        Assert.True(World.RunUntil(() => called));
        Assert.Null(got);
    }

    [Fact]
    public void Unknown_paths_and_missing_bundles_log_and_give_null_and_a_persistent_bundle_wins()
    {
        var rm = ResourceMgr.Instance;
        GameObject go = null;
        // An unknown path must log the quoted table error, and a path whose dependency bundle is
        // missing must log the quoted dependency error; both return null.
        Assert.Contains(Errors(() => go = rm.LoadGoResourceSync("UI/none")), e => e.Contains("ab资源配置没有找到 rootFilePath = UI/none"));
        Assert.Null(go);
        Assert.Contains(Errors(() => go = rm.LoadGoResourceSync("UI/lost")), e => e.Contains("依赖的ab资源 为null"));
        Assert.Null(go);

        var persistent = Path.Combine(Global.AssetBundlePersistentPath, "res_skin.lykd");
        Directory.CreateDirectory(Global.AssetBundlePersistentPath);
        // A different res_skin bundle is placed in the persistent path. The TextAsset reading
        // "persistent" shows that copy wins over the packaged one.
        File.Copy(Path.Combine(Data, "res_skin.persistent.lykd"), persistent, true);
        var lua = Path.Combine(Global.AssetBundlePersistentPath, "luadatatable.telrevo");
        File.Copy(Path.Combine(Data, "luadatatable.telrevo"), lua, true);
        var loaded = new List<AssetBundle>(AssetBundle.GetAllLoadedAssetBundles());
        try
        {
            var table = rm.LoadLuaAssetBundle();
            Assert.Equal("lua_main.lykd", table.tableList[0].assetBundleName);
            var skin = rm.LoadResourceSync<TextAsset>("Txt/skin", false);
            Assert.Equal("skin", skin.name);
            Assert.Equal("persistent", skin.text);
        }
        finally
        {
            File.Delete(persistent);
            File.Delete(lua);
            // Only the luadatatable bundles loaded during this test are unloaded, found by
            // comparing against the snapshot taken before.
            foreach (var b in AssetBundle.GetAllLoadedAssetBundles()) if (b.name == "luadatatable.telrevo" && !loaded.Contains(b)) b.Unload(true);
        }
    }

    [Fact]
    public void FindShader_finds_a_shipped_shader_and_logs_an_unknown_one()
    {
        Assert.Equal("Unlit/Transparent Colored", ResourceMgr.FindShader("Unlit/Transparent Colored").name);
        Shader s = null;
        Assert.Contains(Errors(() => s = ResourceMgr.FindShader("No/Such")), e => e.Contains("find can't  shader name = No/Such"));
        Assert.Null(s);
    }
}
