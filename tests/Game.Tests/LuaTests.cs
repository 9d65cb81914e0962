/*
 * Checks the LuaSys runtime against the shipped Lua bundle. It covers the game state machine
 * driven from C# and from Lua, conversions between Lua functions and C# delegates, scripts loaded
 * from a local folder, wrapper argument errors and a restart of the state. Unity log messages are
 * collected in logs, and Seen asserts that given lines appear among them in order. Lua restarts
 * the script system and clears that list, so each test reads only its own output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using PrineTia;
using UnityEngine;
using Xunit;

public class LuaTests
{
    static readonly string root;
    static readonly List<string> logs = new List<string>();

    static LuaTests()
    {
        var _ = World.Root;
        // Walks up from the test output folder until a StreamingAssets folder appears; root also
        // locates the local Lua test data.
        root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "StreamingAssets"))) root = Path.GetDirectoryName(root);
        Global.AssetBundleLuaPath = Path.Combine(root, "StreamingAssets/Lua/Android");
        // Every Unity log message is recorded, under a lock on the shared list.
        Application.logMessageReceived += (m, s, t) => { lock (logs) logs.Add(m); };
    }

    static LuaState Lua()
    {
        Global.__ScriptSys__.Start(null);
        logs.Clear();
        return MonoInstance<LuaSys>.Inst.lua;
    }

    static void Seen(params string[] lines)
    {
        int at = 0;
        foreach (var l in lines)
        {
            // Each search starts at the previous match, so the lines must appear in the given
            // order with anything in between. A repeated line may match the same entry.
            at = logs.IndexOf(l, at);
            Assert.True(at >= 0, "not logged in order: " + l);
        }
    }

    [Fact]
    public void Init_starts_the_script_system_and_reaches_Login_with_the_flow_scripts_called()
    {
        logs.Clear();
        var fsm = new GameFSM();
        Global.__EventSys__.Trigger(EventID.E_GAME_FS_CHANGE, null, "Init");
        // The change to Init is awaited over frames until the machine reaches Login.
        Assert.True(World.RunUntil(() => GameFSMState.Login.Equals(fsm.curState.stateName)));
        Assert.NotNull(MonoInstance<LuaSys>.Inst.lua);
        Seen("flow/fs_gameinit OnEnter", "Init=====>4", "flow/fs_login PreEnter", "flow/fs_gameinit OnExit", "flow/fs_login OnEnter");
        // Exiting the machine and clearing events keeps its handlers from reacting in later tests.
        fsm.Exit();
        Global.__EventSys__.Clear();
    }

    [Fact]
    public void Lua_C2S_Trigger_E_GAME_FS_CHANGE_switches_the_machine_each_script_entering()
    {
        var lua = Lua();
        var fsm = new GameFSM();
        foreach (var state in new[] { "Login", "Create", "Gameing", "Exit" })
        {
            // Each change is triggered from Lua and is expected to take effect before DoString
            // returns.
            lua.DoString("C2S.Trigger(" + EventID.E_GAME_FS_CHANGE + ", '" + state + "')");
            Assert.Equal(state, fsm.curState.stateName.ToString());
        }
        Seen("flow/fs_login OnEnter", "flow/fs_zalleroole PreEnter", "flow/fs_login OnExit", "flow/fs_zalleroole OnEnter",
            "flow/fs_zalleroole OnExit", "flow/fs_gaming OnEnter", "flow/fs_gaming OnExit", "flow/fs_gameexit OnEnter");
        fsm.Exit();
        Global.__EventSys__.Clear();
    }

    [Fact]
    public void Lua_functions_become_delegates_and_C_sharp_delegates_are_callable_from_Lua()
    {
        var lua = Lua();
        var fn = (LuaFunction)lua.DoString("return function(a, b) got = { a, b } end")[0];
        var self = (LuaTable)lua.DoString("return {}")[0];
        // plain calls fn with the event args alone; withSelf passes self first, which is why
        // got[1] is self below.
        CAction<IEventArgs> plain = DelegateTraits<CAction<IEventArgs>>.Create(fn), withSelf = DelegateTraits<CAction<IEventArgs>>.Create(fn, self);
        Global.__EventSys__.On(9001, plain);
        Global.__EventSys__.Trigger(9001, null, "x");
        Assert.Equal(new object[] { "x" }, ((IEventArgs)((LuaTable)lua["got"])[1]).data);
        Global.__EventSys__.Off(9001, plain);
        withSelf(null);
        Assert.Equal(self, ((LuaTable)lua["got"])[1]);

        lua.DoString("C2S.On(9002, function(a, b) r = a .. b end) C2S.Trigger(9002, 'x', 2)");
        Assert.Equal("x2", lua["r"]);
        lua.DoString("f = function(a) r = a end C2S.On(9002, f) C2S.Off(9002, f) C2S.Trigger(9002, 'y')");
        Assert.Equal("x2", lua["r"]);
        Global.__EventSys__.Clear();

        IScript scene = null;
        Global.__ScriptSys__.CreateScript("scene/SceneSys", ref scene);
        int called = 0;
        // CallEx with a result handler is expected to call that handler once with the script
        // function's results.
        scene.CallEx("OnSceneLoadEnd", a => { called++; return null; }, "Main", new CAction(() => { }));
        Assert.Equal(1, called);
    }

    [Fact]
    public void Local_scripts_get_self_and_arguments_return_results_and_errors_give_null()
    {
        Lua();
        Global.IsLocalLua = true;
        var old = LuaSys.LocalLuaPath;
        // Local scripts are read from the test data folder. Both settings are restored in finally,
        // so later tests load from the bundle again.
        LuaSys.LocalLuaPath = Path.Combine(root, "tests/Game.Tests/Data/Lua");
        try
        {
            IScript s = null;
            Global.__ScriptSys__.CreateScript("test/echo", ref s);
            Assert.Equal(new object[] { true, "a", 2.0 }, s.CallEx("Echo", "a", 2));
            Assert.Equal(new object[] { "Main" }, s.CallEx("Load", a => a[0], "Main"));
            // A script error is logged (boom) and gives null. A missing function also gives null,
            // and so does a script that cannot be found, which stays uninitialised.
            Assert.Null(s.CallEx("Fail"));
            Assert.Contains(logs, l => l.Contains("boom"));
            Assert.Null(s.CallEx("NoSuchFunction"));
            IScript missing = null;
            Global.__ScriptSys__.CreateScript("test/missing", ref missing);
            Assert.Null(missing.CallEx("OnEnter"));
            Assert.False(missing.isInit);
        }
        finally
        {
            Global.IsLocalLua = false;
            LuaSys.LocalLuaPath = old;
        }
    }

    [Fact]
    public void Wrapper_argument_errors_are_Lua_errors_with_the_wrapper_message()
    {
        var lua = Lua();
        var r = lua.DoString("return pcall(C2S.Trigger)");
        Assert.Equal(false, r[0]);
        Assert.Contains("invalid arguments to method: C2S.Trigger", (string)r[1]);
        r = lua.DoString("return pcall(C2S.On, 'x', print)");
        Assert.Contains("bad argument #1", (string)r[1]);
        // Outside pcall the same error becomes a LuaException in C#, and the state still runs code
        // afterwards.
        var e = Assert.Throws<LuaException>(() => lua.DoString("C2S.Trigger()"));
        Assert.Contains("invalid arguments to method: C2S.Trigger", e.Message);
        Assert.Equal(2.0, lua.DoString("return 1 + 1")[0]);
    }

    [Fact]
    public void Exit_closes_the_state_and_a_new_Start_reloads_the_scripts()
    {
        Lua();
        IScript s = null;
        Global.__ScriptSys__.CreateScript("flow/fs_login", ref s);
        s.CallEx("OnEnter");
        // After Exit the state is null and calls return null. A new Start reloads the scripts so
        // the same IScript handle works again. Only that second OnEnter is logged, since Lua()
        // cleared the list.
        MonoInstance<LuaSys>.Inst.GC();
        Global.__ScriptSys__.Exit();
        Assert.Null(MonoInstance<LuaSys>.Inst.lua);
        Assert.Null(s.CallEx("OnEnter"));
        MonoInstance<LuaSys>.Inst.GC();
        Lua();
        s.CallEx("OnEnter");
        Assert.Equal(new[] { "flow/fs_login OnEnter" }, logs.ToArray());
    }
}
