/*
 * Checks the splash state machine and the Config store against a freshly written app.cfg. Scene
 * copies the shipped StreamingAssets into World's temporary folder and writes app.cfg from the
 * test's text plus a local resUrl. It also destroys the current Config, so the next Config read
 * starts from that file. Tests pump frames through World.RunUntil, calling FSMUpdate each frame
 * until the machine leaves Splash for CheckUpdate. Each test pairs Scene with Done in a finally
 * block, so the next test does not inherit this test's Config or GameRoot.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SplashTests
{
    /// <summary>
    /// Walks up from the test binary folder to the first ancestor holding a src folder and takes
    /// its StreamingAssets. If no ancestor has one, GetDirectoryName at the drive root returns null
    /// and Path.Combine throws.
    /// </summary>
    static readonly string Shipped = Path.Combine(FindRoot(AppContext.BaseDirectory), "StreamingAssets");

    /// <summary>
    /// Reading World.Root runs World's static constructor, which creates the data folders and sets
    /// the application paths before any test here uses them.
    /// </summary>
    static SplashTests() { var _ = World.Root; }

    static string FindRoot(string d) { return Directory.Exists(Path.Combine(d, "src")) ? d : FindRoot(Path.GetDirectoryName(d)); }

    // app.cfg in the test streaming assets, and a Config that has not read it yet (Config needs the scene's GameRoot).
    static List<GameObject> Scene(string cfg)
    {
        // Holds only the objects this setup created, so Done removes those and leaves others in
        // place.
        var made = new List<GameObject>();
        // When no object named GameRoot is in the scene, the one reached through GameRoot.Inst is
        // disabled so its own updates stay off, and it is recorded for removal.
        if (!GameObject.Find("GameRoot")) { GameRoot.Inst.enabled = false; made.Add(GameRoot.Inst.gameObject); }
        UnityEngine.Object.DestroyImmediate(Config.Inst.gameObject);
        // The shipped splash images and bundles (ResourceMgr.Init reads the shader bundle).
        foreach (var f in Directory.GetFiles(Shipped, "*", SearchOption.AllDirectories))
        {
            // Keeps each file's path relative to the shipped folder, so nested bundle folders land
            // at the same relative place.
            var to = Path.Combine(World.StreamingAssets, Path.GetRelativePath(Shipped, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to, true);
        }
        // The update server setting stays on this machine (nothing listens on port 1).
        File.WriteAllText(Path.Combine(World.StreamingAssets, "app.cfg"), cfg + "resUrl=http://127.0.0.1:1\n");
        return made;
    }

    /// <summary>
    /// Destroys the Config first, so the next test's Config reads its own app.cfg rather than
    /// keeping these values.
    /// </summary>
    static void Done(List<GameObject> made)
    {
        UnityEngine.Object.DestroyImmediate(Config.Inst.gameObject);
        foreach (var g in made) UnityEngine.Object.DestroyImmediate(g);
    }

    static FSMMachine Splash()
    {
        var fsm = new FSMMachine();
        // Only Splash runs real behaviour. CheckUpdate is a plain state that serves as the target
        // the tests wait for.
        fsm.AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Splash));
        fsm.AddState(new FSMState(GameFSMState.CheckUpdate));
        fsm.SetFirst(GameFSMState.Splash);
        // Enter starts the machine in the state set by SetFirst, so curState is Splash before the
        // first FSMUpdate.
        fsm.Enter(fsm);
        return fsm;
    }

    static void LoadConfig()
    {
        bool done = false;
        // Config.Init reports completion through the callback, so the wait uses RunUntil's default
        // five wall-clock seconds.
        Config.Init(() => done = true);
        Assert.True(World.RunUntil(() => done));
    }

    static bool Reached(FSMMachine fsm, double seconds)
    {
        // The time limit is wall-clock time measured by a Stopwatch, not game time. A false result
        // means CheckUpdate was not reached in time.
        return World.RunUntil(() => { fsm.FSMUpdate(); return GameFSMState.CheckUpdate.Equals(fsm.curState.stateName); }, seconds);
    }

    [Fact]
    public void Splash_fades_each_loaded_image_in_and_out_skips_a_missing_one_plays_cg_and_reaches_CheckUpdate()
    {
        // The list mixes two real images, a missing file and an empty entry. Only widths 64 and 48
        // are expected in the trace below.
        var made = Scene("splash=splash1.png|none.png||splash2.png\ncg=intro.mp4\n");
        var ui = new GameObject("UI Root");
        var go = new GameObject("SplashGO");
        go.transform.SetParent(ui.transform, false);
        var tex = go.AddComponent<UITexture>();
        tex.alpha = 0;
        var mask = new GameObject("mask");
        var logs = new List<string>();
        Application.LogCallback onLog = (m, s, t) => logs.Add(m);
        Application.logMessageReceived += onLog;
        try
        {
            float start = Time.time;
            var fsm = Splash();
            Assert.Equal(GameFSMState.Splash, fsm.curState.stateName);
            var seen = new List<string>();
            Assert.True(World.RunUntil(() =>
            {
                fsm.FSMUpdate();
                // Reduces each frame to one token: "-" with no texture, otherwise the width plus
                // :0, :1 or :~ for a partial alpha. A repeated token is recorded once, so alphas
                // 0.3 and 0.6 on the 64-wide image both give a single "64:~".
                var s = tex.mainTexture == null ? "-" : tex.mainTexture.width + (tex.alpha >= 1 ? ":1" : tex.alpha <= 0 ? ":0" : ":~");
                if (seen.Count == 0 || seen[seen.Count - 1] != s) seen.Add(s);
                return GameFSMState.CheckUpdate.Equals(fsm.curState.stateName);
            }, 20));
            // Shown in order, each faded in to 1 and out before the next; the movie starts on the last one.
            Assert.Equal(new[] { "-", "64:0", "64:~", "64:1", "64:~", "48:0", "48:~", "48:1" }, seen);
            // The whole sequence must take between 5 and 5.5 seconds of game time, with each
            // pumped frame 0.05 seconds long.
            Assert.InRange(Time.time - start, 5f, 5.5f);
            World.Frame();
            Assert.Contains(logs, l => l.StartsWith("Couldn't open file") && l.EndsWith("none.png"));
            Assert.Contains("Handheld.PlayFullScreenMovie: intro.mp4", logs);
            // Unity's bool conversion is false for a destroyed object, so this checks that the
            // splash removed the object named mask.
            Assert.False(mask);
            fsm.Exit();
            Assert.False(go.activeSelf);
        }
        finally
        {
            Application.logMessageReceived -= onLog;
            UnityEngine.Object.DestroyImmediate(ui);
            // The mask is still alive here only if the splash did not remove it.
            if (mask) UnityEngine.Object.DestroyImmediate(mask);
            Done(made);
        }
    }

    [Fact]
    public void Splash_without_loadable_images_or_without_SplashGO_goes_straight_on()
    {
        // The one configured image cannot load, so the first run has a SplashGO with nothing to
        // show.
        var made = Scene("splash=none.png\n");
        var ui = new GameObject("SplashGO");
        ui.AddComponent<UITexture>();
        try
        {
            float start = Time.time;
            Assert.True(Reached(Splash(), 5));
            UnityEngine.Object.DestroyImmediate(ui);
            // The second run has no SplashGO at all. Together the two runs must take under 0.5
            // seconds of game time, fewer than ten 0.05-second frames.
            Assert.True(Reached(Splash(), 5));
            Assert.True(Time.time - start < 0.5f);
        }
        finally
        {
            if (ui) UnityEngine.Object.DestroyImmediate(ui);
            Done(made);
        }
    }

    [Fact]
    public void Config_reads_shipped_session_and_saved_values_keeps_needsave_ones_and_switches_prefix()
    {
        // The empty splash value and the non-date name check fallbacks. The asserts show b=2 reads
        // as true and neg=-1 as false.
        var made = Scene("splash=\nn=7\nf=1.5\nb=2\nneg=-1\nday=2024-05-06\nname=cfg\n");
        try
        {
            LoadConfig();
            Assert.Equal(7, Config.GetInt("n"));
            Assert.Equal(1.5f, Config.GetFloat("f"));
            Assert.True(Config.GetBool("b"));
            Assert.False(Config.GetBool("neg", true));
            Assert.True(Config.GetBool("missing", true));
            Assert.Equal(new DateTime(2024, 5, 6), Config.GetDate("day"));
            Assert.Equal(default(DateTime), Config.GetDate("name"));
            // An empty stored value gives back the caller's default.
            Assert.Equal(4, Config.GetInt("splash", 4));
            Assert.Equal("d", Config.GetStr("", "d"));

            // Session value over the shipped one, saved value over both.
            Config.Set("name", "temp");
            Assert.Equal("temp", Config.GetStr("name"));
            Config.Set("name", "kept", true);
            Assert.Equal("kept", Config.GetStr("name"));
            // Set without the save flag holds only for this session, so after the restart
            // GetBool("only") is false.
            Config.Set("only", true);
            // A fresh object serves as the key, so only this reference can find the stored value.
            var key = new object();
            Config.SetObj(key, 5);
            Assert.Equal(5, Config.GetObj(key));

            // A restart: the Config saves on delete, the store is read again from its file.
            UnityEngine.Object.DestroyImmediate(Config.Inst.gameObject);
            // Copying the saved file into a new folder and pointing the persistent path there
            // shows that "kept" is read from the file written on delete.
            var again = Path.Combine(World.Root, "Persistent2");
            Directory.CreateDirectory(again);
            File.Copy(Path.Combine(World.Persistent, "PlayerPrefs.json"), Path.Combine(again, "PlayerPrefs.json"), true);
            Application.SetPaths(World.Root, World.StreamingAssets, again);
            LoadConfig();
            Assert.Equal("kept", Config.GetStr("name"));
            Assert.False(Config.GetBool("only"));

            // A prefix has its own saved values; switching saves the old ones and drops session values and objects.
            Config.Set("only", 1);
            Config.SetObj(key, 5);
            Config.SetPrefix("p1");
            // The saved "kept" belongs to the empty prefix, so under p1 the shipped "cfg" shows
            // again.
            Assert.Equal("cfg", Config.GetStr("name"));
            Assert.Null(Config.GetObj(key));
            Assert.Equal(0, Config.GetInt("only"));
            Config.Set("lv", 3, true);
            Config.SetPrefix("p2");
            Assert.Equal(0, Config.GetInt("lv"));
            Config.Set("lv", 9, true);
            Config.SetPrefix("p1");
            Assert.Equal(3, Config.GetInt("lv"));
            Config.SetPrefix("p2");
            Assert.Equal(9, Config.GetInt("lv"));
            // Prefixed saved values go to a PlayerPrefs entry named after the prefix, with each
            // key carrying the prefix.
            Assert.Contains("p1lv=3", PlayerPrefs.GetString("p1Config"));
        }
        finally
        {
            // Restores World's persistent folder, so later tests do not read the copy.
            Application.SetPaths(World.Root, World.StreamingAssets, World.Persistent);
            Done(made);
        }
    }
}
