using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: MainThread]

/// <summary>
/// The thread that runs a test is the game's main thread while it runs (ActionSys queues other
/// threads' calls for the loop).
/// </summary>
class MainThreadAttribute : Xunit.Sdk.BeforeAfterTestAttribute
{
    static readonly System.Reflection.FieldInfo MainId = typeof(ActionSys).GetField("G_MAIN_ID", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);

    public override void Before(System.Reflection.MethodInfo methodUnderTest)
    {
        MainId.SetValue(null, Environment.CurrentManagedThreadId);
    }
}

/// <summary>
/// Test helpers: the engine stand-in pointed at temporary data folders, and frame pumping.
/// </summary>
static class World
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static World()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Root, true); } catch (Exception) { } };
        Directory.CreateDirectory(Path.Combine(Root, "StreamingAssets"));
        Directory.CreateDirectory(Path.Combine(Root, "Persistent"));
        Application.SetPaths(Root, Path.Combine(Root, "StreamingAssets"), Path.Combine(Root, "Persistent"));
        // The shipped shaders, read once by ShaderCacherMgr whichever test reaches it first.
        var repo = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(repo, "StreamingAssets"))) repo = Path.GetDirectoryName(repo);
        // The settings: the update server stays on this machine (nothing listens on port 1).
        File.WriteAllText(Path.Combine(StreamingAssets, "app.cfg"), "splash=\ncg=\nresUrl=http://127.0.0.1:1\n");
        var packed = Path.Combine(StreamingAssets, "AssetBundles", "Android");
        Directory.CreateDirectory(packed);
        File.Copy(Path.Combine(repo, "StreamingAssets", "AssetBundles", "Android", "shader.lykd"), Path.Combine(packed, "shader.lykd"), true);
        // And the shipped Lua bundles and scripts, where the game looks for them by default.
        var lua = Path.Combine(repo, "StreamingAssets", "Lua", "Android");
        foreach (var f in Directory.GetFiles(lua, "*", SearchOption.AllDirectories))
        {
            var to = Path.Combine(StreamingAssets, "Lua", "Android", Path.GetRelativePath(lua, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to, true);
        }
    }

    public static string StreamingAssets { get { return Path.Combine(Root, "StreamingAssets"); } }

    public static string Persistent { get { return Path.Combine(Root, "Persistent"); } }

    /// <summary>Runs frames (player loop plus the game's CLR loop) until the condition holds.</summary>
    public static bool RunUntil(Func<bool> done, double seconds = 5, float dt = 0.05f)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            if (clock.Elapsed.TotalSeconds > seconds) return false;
            Frame(dt);
        }
        return true;
    }

    public static void Frame(float dt = 0.05f)
    {
        PlayerLoop.RunFrame(dt);
        CLR.__Loop__.OnUpdate();
        System.Threading.Thread.Sleep(1);
    }
}
