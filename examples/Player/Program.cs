// Host example: does the engine's part on the UnityEngine stand-in (stubs/UnityEngine) and no more.
// It points the Application paths at the project's data folders, builds the start scene the game
// looks up (UI Root, SplashGO, mask, GameRoot) and runs the player loop until the game quits or
// Ctrl-C. Usage: dotnet run --project examples/Player [-- seconds]  (optional run-time limit);
// GAME_PERSISTENT names the persistent folder, GAME_LUA a local Lua folder. The screen: label texts are printed
// as they change; a line typed on stdin names an object to click (delivered as NGUI delivers a click).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        var root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "StreamingAssets"))) root = Path.GetDirectoryName(root);
        var persistent = Environment.GetEnvironmentVariable("GAME_PERSISTENT") ?? Path.Combine(root, "Persistent");
        Directory.CreateDirectory(persistent);
        Application.SetPaths(root, Path.Combine(root, "StreamingAssets"), persistent);
        Resources.root = Path.Combine(root, "Resources");

        var uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<UIRoot>();
        var splash = new GameObject("SplashGO");
        splash.transform.SetParent(uiRoot.transform, false);
        splash.AddComponent<UITexture>();
        new GameObject("mask").transform.SetParent(uiRoot.transform, false);
        // The scene's GameRoot settings: GAME_LUA names a local Lua folder in place of the Lua bundles.
        var game = new GameObject("GameRoot");
        game.SetActive(false);
        var gameRoot = game.AddComponent<GameRoot>();
        var localLua = Environment.GetEnvironmentVariable("GAME_LUA");
        if (!string.IsNullOrEmpty(localLua))
        {
            typeof(GameRoot).GetField("isLuaRes", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gameRoot, false);
            LuaSys.LocalLuaPath = localLua;
        }
        game.SetActive(true);

        Console.CancelKeyPress += (s, e) => { e.Cancel = true; Application.Quit(); };
        var limit = args.Length > 0 ? double.Parse(args[0]) : 0;
        var clock = Stopwatch.StartNew();
        var shown = new Dictionary<UILabel, string>();
        var clicks = new ConcurrentQueue<string>();
        new System.Threading.Thread(() => { string l; while ((l = Console.ReadLine()) != null) clicks.Enqueue(l.Trim()); }) { IsBackground = true }.Start();
        PlayerLoop.Run(() =>
        {
            string s, c;
            foreach (var l in UnityEngine.Object.FindObjectsOfType<UILabel>())
                if (l.gameObject.activeInHierarchy && (!shown.TryGetValue(l, out s) || s != l.text)) Console.WriteLine("[" + l.name + "] " + (shown[l] = l.text));
            while (clicks.TryDequeue(out c)) { var go = GameObject.Find(c); if (go) UICamera.SendClick(go); }
            return limit <= 0 || clock.Elapsed.TotalSeconds < limit;
        });
    }
}
