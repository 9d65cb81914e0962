/*
 * Tests SceneSys scene changes, observed through window open and close events, progress events and
 * Unity's sceneLoaded. Each test first points the script system at the local Lua folder and starts
 * it, then restores both settings in finally. The first test checks the order of events, that a
 * second request is dropped, and the progress bar; the second holds another scene load so the
 * change stalls below full progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    /// <summary>
    /// Touching World.Root runs its static setup before any test.
    /// </summary>
    static SceneTests() { var _ = World.Root; }

    /// <summary>
    /// The bar must have more than three values and start below 0.5. Each later value must lie
    /// between the previous one and 1, and the last must be exactly 1.
    /// </summary>
    static void Rising(List<float> progress)
    {
        Assert.True(progress.Count > 3 && progress[0] < 0.5f);
        for (int i = 1; i < progress.Count; i++) Assert.InRange(progress[i], progress[i - 1], 1f);
        Assert.Equal(1f, progress[progress.Count - 1]);
    }

    [Fact]
    public void ChangeScene_loads_through_the_loading_scene_with_rising_progress_and_drops_a_second_request()
    {
        bool localLua = Global.IsLocalLua;
        string luaPath = LuaSys.LocalLuaPath;
        Global.IsLocalLua = true;
        // The Lua folder is found relative to the test binaries, five levels up.
        LuaSys.LocalLuaPath = Path.Combine(AppContext.BaseDirectory, "../../../../../StreamingAssets/Lua/Android");
        Global.__ScriptSys__.Start(null);

        var events = new List<string>();
        var progress = new List<float>();
        CAction<IEventArgs> open = e => events.Add("open:" + ((object[])e.data)[0]);
        CAction<IEventArgs> close = e => events.Add("close:" + ((object[])e.data)[0]);
        CAction<IEventArgs> bar = e => progress.Add(Convert.ToSingle(((object[])e.data)[0]));
        Global.__EventSys__.On(EventID.E_WIN_OPEN, open);
        Global.__EventSys__.On(EventID.E_WIN_CLOSE, close);
        Global.__EventSys__.On(EventID.E_PROGRESS_VALUE, bar);
        var plain = new GameObject("plain");
        var kept = new GameObject("kept");
        UnityEngine.Object.DontDestroyOnLoad(kept);
        var loaded = new List<string>();
        UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (s, m) => loaded.Add(s.name);
        SceneManager.sceneLoaded += onLoaded;
        try
        {
            var scenes = MonoInstance<SceneSys>.Inst;
            // Nothing happens until a frame runs. Then window 1000 opens first, and the 5 given
            // here shows up as its own window-open event.
            scenes.ChangeScene("battle", ok => events.Add("call:" + ok), 5, "arg");
            Assert.Empty(events);
            World.Frame();
            Assert.Equal(new[] { "open:1000" }, events);
            // Both requests arrive while a change is running and must be dropped; no "other" entry
            // appears in events.
            scenes.ChangeScene("other", ok => events.Add("other"));
            scenes.ChangeSceneNoLoading("other", ok => events.Add("other"));

            Assert.True(World.RunUntil(() => !scenes.isChanging, 10));
            // The callback reports success before window 1000 closes, and the scene loads through
            // "loading" before "battle".
            Assert.Equal(new[] { "open:1000", "open:5", "call:True", "close:1000" }, events);
            Assert.Equal(new[] { "loading", "battle" }, loaded);
            Assert.Equal("battle", SceneManager.GetActiveScene().name);
            Rising(progress);
            Assert.True(plain == null);
            Assert.True(kept != null);

            // A later change starts its bar from 0 again.
            progress.Clear();
            scenes.ChangeScene("town");
            Assert.True(World.RunUntil(() => !scenes.isChanging && progress.Count > 0, 10));
            Rising(progress);

            events.Clear();
            // Even without the loading scene, window 1000 opens before the callback and closes
            // after it.
            scenes.ChangeSceneNoLoading("field", ok => events.Add("call:" + ok));
            Assert.True(World.RunUntil(() => !scenes.isChanging && SceneManager.GetActiveScene().name == "field"));
            Assert.Equal(new[] { "open:1000", "call:True", "close:1000" }, events);
        }
        finally
        {
            SceneManager.sceneLoaded -= onLoaded;
            Global.__EventSys__.Off(EventID.E_WIN_OPEN, open);
            Global.__EventSys__.Off(EventID.E_WIN_CLOSE, close);
            Global.__EventSys__.Off(EventID.E_PROGRESS_VALUE, bar);
            UnityEngine.Object.Destroy(kept);
            Global.IsLocalLua = localLua;
            LuaSys.LocalLuaPath = luaPath;
        }
    }

    [Fact]
    public void ChangeScene_progress_stays_below_full_while_the_load_stalls()
    {
        bool localLua = Global.IsLocalLua;
        string luaPath = LuaSys.LocalLuaPath;
        Global.IsLocalLua = true;
        LuaSys.LocalLuaPath = Path.Combine(AppContext.BaseDirectory, "../../../../../StreamingAssets/Lua/Android");
        Global.__ScriptSys__.Start(null);

        var progress = new List<float>();
        CAction<IEventArgs> bar = e => progress.Add(Convert.ToSingle(((object[])e.data)[0]));
        Global.__EventSys__.On(EventID.E_PROGRESS_VALUE, bar);
        // Another scene load held at 0.9 goes first, so the change's own load makes no progress.
        var before = SceneManager.LoadSceneAsync("before", LoadSceneMode.Single);
        // With activation off, the "before" load stays unfinished, so the change's own load cannot
        // advance.
        before.allowSceneActivation = false;
        try
        {
            var scenes = MonoInstance<SceneSys>.Inst;
            scenes.ChangeScene("stalled");
            // Sixty progress events with none above 0.9, and the change still running, show the
            // bar never reports full while the load stalls.
            Assert.True(World.RunUntil(() => progress.Count >= 60, 10));
            Assert.All(progress, p => Assert.InRange(p, 0f, 0.9f));
            Assert.True(scenes.isChanging);

            // Allowing activation lets both loads finish, and the bar must then rise to exactly 1.
            before.allowSceneActivation = true;
            Assert.True(World.RunUntil(() => !scenes.isChanging, 10));
            Assert.Equal("stalled", SceneManager.GetActiveScene().name);
            Rising(progress);
        }
        finally
        {
            // Activation is allowed again even if an assert failed, so a held load doesn't carry
            // over into later tests.
            before.allowSceneActivation = true;
            Global.__EventSys__.Off(EventID.E_PROGRESS_VALUE, bar);
            Global.IsLocalLua = localLua;
            LuaSys.LocalLuaPath = luaPath;
        }
    }
}
