/*
 * Drives the C2S Lua API end to end. Each test builds GameObjects and NGUI widgets in C#,
 * publishes them as Lua globals and runs a Lua chunk in the LuaSys state. It then asserts on the
 * values the chunk returns, the Unity objects it changed, or lines it recorded with log. LuaApi
 * sets up the shared script state and the collecting log function. LuaUiApiTests covers widget,
 * transform, event, colour, text, scroll and tween wrappers; LuaSysApiTests covers events, timers,
 * HTTP, sockets, scenes, preferences and SDK calls, with Serve as a loopback peer.
 */
using System;
using LuaInterface;
using PrineTia;
using UnityEngine;
using Xunit;

/// <summary>The Lua API (C2S) as scripts use it: chunks run in the LuaSys state call the wrappers.</summary>
public abstract class LuaApi : IDisposable
{
    protected readonly GameObject ui;
    protected readonly LuaState lua;

    /// <summary>
    /// xUnit builds a fresh instance per test, so this runs before every test. It starts the script
    /// system and initialises each listed system that is not yet initialised. It then installs a
    /// Lua log that stringifies its arguments, joins them with spaces and appends the line to the
    /// global LOG table.
    /// </summary>
    protected LuaApi()
    {
        var _ = World.Root;
        Global.__ScriptSys__.Start(null);
        foreach (var s in new object[] { Global.__ActionSys__, Global.__ThreadSys__, Global.__TimerSys__, Global.__HttpSys__, Global.__SessionSys__ })
            if (!((IRelease)s).isInit) ((IRelease)s).Init();
        lua = ((LuaSys)Global.__ScriptSys__).lua;
        ui = new GameObject("LuaApiUI");
        ui.AddComponent<UIRoot>();
        lua["ui"] = ui;
        // For example, log('press', true) stores "press true". select('#', ...) counts trailing
        // nils, so a nil argument still appears as "nil".
        lua.DoString("LOG = {} function log(...) local t = {} for i = 1, select('#', ...) do t[i] = tostring((select(i, ...))) end LOG[#LOG + 1] = table.concat(t, ' ') end");
    }

    /// <summary>
    /// Returns every value the chunk returns; a Lua error raised outside pcall surfaces in C# as an
    /// exception.
    /// </summary>
    protected object[] Run(string chunk) { return lua.DoString(chunk); }

    /// <summary>
    /// Prefixes return so that an expression can be evaluated and converted to T.
    /// </summary>
    protected T Get<T>(string chunk) { return lua.DoString<T>("return " + chunk); }

    /// <summary>
    /// Returns all log lines joined by |, or an empty string when nothing was logged since LOG was
    /// last reset.
    /// </summary>
    protected string Log() { return Get<string>("table.concat(LOG, '|')"); }

    /// <summary>
    /// Destroys only the UI root; the Lua state and the started systems stay up for the next test.
    /// </summary>
    public void Dispose() { UnityEngine.Object.DestroyImmediate(ui); }
}

public class LuaUiApiTests : LuaApi
{
    /// <summary>
    /// Keeps the argument of an OnHit message so the test can check what C2S.SendObjMessage
    /// delivered.
    /// </summary>
    class Receiver : MonoBehaviour { public object got; void OnHit(object o) { got = o; } }

    /// <summary>
    /// Parents without changing local transform values and, when global is given, exposes the child
    /// to Lua under that name.
    /// </summary>
    GameObject Child(GameObject parent, string name, string global = null)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        if (global != null) lua[global] = go;
        return go;
    }

    [Fact]
    public void Components_by_type_code_unknown_code_or_form_is_a_Lua_error_missing_object_nil()
    {
        var box = Child(ui, "box", "box");
        Child(box, "leaf").AddComponent<UIWidget>();
        // Type codes as this chunk uses them: 2 yields the UILabel on box; 3 yields a component on
        // leaf that GetComponent(box, 3, 'leaf') finds again; 18, looked up from sp's parents,
        // yields ui's UIRoot. A string type and code 99 raise Lua errors caught by pcall. A nil
        // object, an unknown path or an unknown UI path give nil.
        var r = Run(@"local lbl = C2S.AddComponent(box, 2)
            local sp = C2S.GetOrAddComponent(C2S.FindTransform(box, 'leaf'), 3)
            local ok1, e1 = pcall(C2S.GetComponent, box, 'UILabel')
            local ok2, e2 = pcall(C2S.AddComponent, box, 99)
            return lbl, C2S.GetOrAddComponent(box, 2) == lbl, C2S.GetComponent(box, 3, 'leaf') == sp,
              C2S.GetComponents(box, 1, true), C2S.GetComponentInParent(sp, 18), C2S.GetComponent(nil, 2),
              C2S.FindTransform(box, 'none'), C2S.SimpleCreateUI('none/ui', box), ok1, e1, ok2, e2");
        Assert.Same(box.GetComponent<UILabel>(), r[0]);
        Assert.Equal(new object[] { true, true }, r[1..3]);
        // GetComponents(box, 1, true) is expected to count three components over box and leaf.
        Assert.Equal(3, ((Component[])r[3]).Length);
        Assert.Same(ui.GetComponent<UIRoot>(), r[4]);
        Assert.All(r[5..8], Assert.Null);
        Assert.False((bool)r[8]);
        Assert.Contains("invalid arguments to method: C2S.GetComponent", (string)r[9]);
        Assert.False((bool)r[10]);
        Assert.Contains("unknown component type code 99", (string)r[11]);
    }

    [Fact]
    public void Transforms_layers_activation_lookup_messages_and_destroy()
    {
        var box = Child(ui, "box", "box");
        var leaf = Child(box, "leaf", "leaf");
        var node = Child(ui, "node", "node");
        node.layer = 5;
        node.transform.localPosition = new Vector3(10, 0, 0);
        node.transform.localScale = new Vector3(2, 2, 2);
        var rec = box.AddComponent<Receiver>();
        // SetParent moves leaf under node, and box is then placed at point (1, 0, 0) of that leaf,
        // replacing the earlier SetPos. The asserted (12, 0, 0) is node's x of 10 plus 1 times its
        // scale of 2.
        var r = Run(@"C2S.SetPos(box, 1, 2, 3) C2S.SetScale(box, 2, 2, 2) C2S.SetRotation(box, 0, 90, 0)
            C2S.SetParent(leaf, node)
            C2S.SetPositionByNodeOfTransformPoint(box, C2S.FindTransform(node, 'leaf'), 1, 0, 0)
            C2S.SendObjMessage(box, 'OnHit', 'hit')
            C2S.SetActive(box, false)
            return C2S.GetLayer(leaf), C2S.FindTransformDeep(ui, 'leaf'), C2S.IsChild(leaf, ui), C2S.IsChild(box, node)");
        Assert.Equal(new Vector3(12, 0, 0), box.transform.position);
        Assert.Equal(new Vector3(2, 2, 2), box.transform.localScale);
        Assert.Equal(90f, box.transform.localEulerAngles.y, 3);
        Assert.Same(node.transform, leaf.transform.parent);
        // GetLayer(leaf) returns 5 although only node was set to layer 5, so reparenting is
        // expected to carry node's layer to leaf. IsChild is true for leaf under ui and false for
        // box under node.
        Assert.Equal(new object[] { 5.0, leaf.transform, true, false }, r);
        Assert.Equal("hit", rec.got);
        Assert.False(box.activeSelf);
        // SetLayer on node reaches leaf too. Destroy takes effect by the next frame, after which
        // Unity's null check on leaf is true.
        Run("C2S.SetLayer(node, 8) C2S.Destroy(C2S.FindTransform(node, 'leaf'))");
        Assert.Equal(8, leaf.layer);
        World.Frame();
        Assert.True(leaf == null);
    }

    [Fact]
    public void UI_events_reach_Lua_callbacks_and_are_removed_by_index_clear_and_unlisten()
    {
        var btn = Child(ui, "btn", "btn");
        // idx is the handle later passed to Removeindex. Event code 0 calls back with the trailing
        // table as self plus the GameObject; code 2 reports press down and up.
        Run(@"idx = C2S.UIEventCB(btn, 0, function(self, g) log('click', self.n, tostring(g)) end, { n = 'me' })
            C2S.UIEventCB(btn, 2, function(g, down) log('press', down) end)
            any = function(name) log('any', name) end
            C2S.ListenOnUIGoClickCall(any)");
        UICamera.SendClick(btn);
        // One SendClick is expected to give press down, press up, the global click listener and
        // then the click callback, in that order.
        Assert.Equal("press true|press false|any btn|click me btn (UnityEngine.GameObject)", Log());
        // Removing the index drops only the click callback, and passing false unregisters the
        // global listener. UIEventClear below removes the press callback too.
        Run("LOG = {} C2S.Removeindex(idx) C2S.ListenOnUIGoClickCall(any, false)");
        UICamera.SendClick(btn);
        Assert.Equal("press true|press false", Log());
        Run("LOG = {} C2S.UIEventClear(btn)");
        UICamera.SendClick(btn);
        Assert.Equal("", Log());
        // GetUICB wraps a Lua function as an NGUI VoidDelegate that C# can call directly.
        var cb = (UIEventListener.VoidDelegate)Get<Delegate>("C2S.GetUICB(function(g) log('cb', tostring(g)) end)");
        cb(btn);
        Assert.Equal("cb btn (UnityEngine.GameObject)", Log());
    }

    [Fact]
    public void Colours_pack_unpack_grey_and_restore()
    {
        var box = Child(ui, "box", "box");
        var a = Child(box, "a").AddComponent<UIWidget>();
        var b = Child(box, "b").AddComponent<UILabel>();
        lua["a"] = a; lua["b"] = b;
        // SetColor(1, 0.5, 0, 1) packs as RGBA bytes into one integer: 0xFF, then 0x80 from 0.5 ×
        // 255 rounded up, then 0x00 and 0xFF. The result is read back as the signed 0xFF8000FF.
        // ConvertColor copies that value onto b, and the 'zz' gradient fails with a Lua error
        // under pcall.
        var r = Run(@"C2S.SetColor(a, 1, 0.5, 0, 1) local packed = C2S.GetColor(a)
            C2S.ConvertColor(packed, b) local same = C2S.GetColor(b) == packed
            C2S.SetColorByHex(a, 0x336699) C2S.SetColor32(b, 0, 0, 255, 128)
            return packed, same, C2S.GetColorByMy(a), pcall(C2S.SetGradientColor, b, '#ff0000', 'zz')");
        Assert.Equal(new object[] { (double)unchecked((int)0xFF8000FF), true, (double)0x336699, false }, r[..4]);
        Assert.Contains("bad colour \"zz\"", (string)r[4]);
        Assert.Equal(new Color(0, 0, 1, 128 / 255f), b.color);
        // SetGray greys every widget under box except the named b, whose colour stays as asserted.
        // SetGradientColor32 takes comma-separated byte strings, and the fourth value of the
        // second string becomes the bottom alpha of 128.
        Run("C2S.SetGray(box, true, { 'b' }) C2S.SetGradientColor32(b, '255,0,0', '0,255,0,128')");
        // The grey is the luminance of a's 0x336699, whose channels are 0.2, 0.4 and 0.6: 0.2 ×
        // 0.299 + 0.4 × 0.587 + 0.6 × 0.114 ≈ 0.363, written to each channel.
        float l = (0.2f * 0.299f + 0.4f * 0.587f + 0.6f * 0.114f);
        Assert.Equal(l, a.color.r, 3);
        Assert.Equal(a.color.r, a.color.b);
        Assert.Equal(new Color(0, 0, 1, 128 / 255f), b.color);
        Assert.Equal(new Color(0, 1, 0, 128 / 255f), b.gradientBottom);
        Assert.True(b.applyGradient);
        // Ungreying restores a's earlier colour, as GetColorByMy reading 0x336699 shows;
        // SetGrayByOther then greys b.
        Run("C2S.SetGray(box, false, {}) C2S.SetGrayByOther(box, true, { 'b' })");
        Assert.Equal(0x336699, Get<int>("C2S.GetColorByMy(a)"));
        Assert.Equal(b.color.r, b.color.b);
    }

    [Fact]
    public void Text_sizes_lines_fitting_and_widget_settings()
    {
        var box = Child(ui, "box", "box");
        var lbl = box.AddComponent<UILabel>();
        lbl.fontSize = 10;
        lbl.overflowMethod = UILabel.Overflow.ClampContent;
        lbl.SetDimensions(50, 10);
        lbl.text = "one\ntwo";
        lua["lbl"] = lbl;
        // A 10-pixel font in a 50 × 10 clamped label is expected to show one line. GetSaveStr cuts
        // 'abcdefghijkl' to seven characters plus '...' and leaves 'abc' whole.
        // GetTextSize('abcd') is 20 × 10, and the new sprite becomes Sliced after type 1.
        // GetWidgetScale gives 0.5, matching both 50/100 and 10/20.
        var r = Run(@"C2S.SetLabelEffectStyle(lbl, 2, 0xff0000ff, 1, 2) C2S.SetPivot(lbl, 0)
            local sp = C2S.AddSp(box, 'sp') C2S.SetSpType(sp, 1)
            local size = C2S.GetTextSize('abcd')
            return C2S.GetLabelLine(lbl), C2S.GetSaveStr(lbl, 'abcdefghijkl'), C2S.GetSaveStr(lbl, 'abc'),
              size.x, size.y, sp, C2S.CalculateNextDepth(box), C2S.GetWidgetScale(lbl, 100, 20)");
        Assert.Equal(new object[] { 1.0, "abcdefg...", "abc" }, r[..3]);
        Assert.Equal(new object[] { 20.0, 10.0 }, r[3..5]);
        var sp = Assert.IsType<UISprite>(r[5]);
        Assert.Equal(UIBasicSprite.Type.Sliced, sp.type);
        // CalculateNextDepth is expected to be one above the new sprite's depth.
        Assert.Equal(sp.depth + 1.0, r[6]);
        Assert.Equal(0.5, (double)r[7], 3);
        // Effect code 2, colour 0xff0000ff and distance 1, 2 give a red outline offset by (1, 2);
        // pivot 0 is top left.
        Assert.Equal(UILabel.Effect.Outline, lbl.effectStyle);
        Assert.Equal(Color.red, lbl.effectColor);
        Assert.Equal(new Vector2(1, 2), lbl.effectDistance);
        Assert.Equal(UIWidget.Pivot.TopLeft, lbl.pivot);
    }

    [Fact]
    public void Scroll_panel_bounds_clip_offset_reposition_and_constrain()
    {
        var pgo = Child(ui, "panel", "pgo");
        var panel = pgo.AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.ConstrainButDontClip;
        panel.baseClipRegion = new Vector4(0, 0, 100, 100);
        var sv = pgo.AddComponent<UIScrollView>();
        sv.movement = UIScrollView.Movement.Vertical;
        var grid = Child(pgo, "grid", "grid").AddComponent<UIGrid>();
        grid.arrangement = UIGrid.Arrangement.Vertical;
        grid.cellHeight = 50;
        for (int i = 0; i < 4; i++) Child(grid.gameObject, "i" + i).AddComponent<UIWidget>().SetDimensions(100, 50);
        lua["panel"] = panel; lua["sv"] = sv;
        // Four 50-high rows centred from y 0 to -150 span 25 down to -175. Against a 100-high
        // window centred at 0, the list can only move down at first. The clip offset moves the
        // window down 100, so it can then move both ways. It also lifts the panel transform to y
        // 100.
        var r = Run(@"C2S.Reposition(grid)
            local up, down = C2S.CanMoveUp(sv, 1), C2S.CanMoveDown(sv, 1)
            C2S.UiPoolSetClipOffset(panel, 0, -100)
            return up, down, C2S.CanMoveUp(sv, 1), C2S.CanMoveDown(sv, 1), C2S.ScrollCanMove(sv, 2, 0)");
        Assert.Equal(new Vector3(0, -150, 0), grid.transform.GetChild(3).localPosition);
        Assert.Equal(new object[] { false, true, true, true, false }, r);
        Assert.Equal(new Vector2(0, -100), panel.clipOffset);
        Assert.Equal(100f, pgo.transform.localPosition.y);
        var far = Child(pgo, "far", "far");
        far.AddComponent<UIWidget>().SetDimensions(20, 20);
        far.transform.localPosition = new Vector3(300, -100, 0);
        // far's 20-wide widget at x 300 is pulled inside the panel's right edge at x 50, ending at
        // 40 so that its half width fits.
        Assert.True(Get<bool>("C2S.ConstrainTargetToBounds(panel, far, true)"));
        Assert.Equal(40f, far.transform.localPosition.x, 3);
        Run("C2S.ResetPanel(panel)");
        Assert.Equal(new Vector2(0, -25), panel.clipOffset);
    }

    [Fact]
    public void Tweens_run_on_the_player_loop_and_call_back()
    {
        var box = Child(ui, "box", "box");
        var mover = Child(ui, "mover", "mover");
        // Tweener with type 0 adds a TweenPosition. OnPlayDOTween feeds values towards 10 into the
        // first callback and logs the last one on completion, and OnPlayDoMove takes mover to (5,
        // 0, 0). The wait ends once two lines are logged.
        Run(@"tw = C2S.Tweener(box, 0, { 0, 0, 0 }, { 10, 0, 0 }, 0.2)
            C2S.OnPlayDOTween(10, 0.2, 0, function(v) last = v end, function() log('end', last) end, 1, true)
            C2S.OnPlayDoMove(mover, 5, 0, 0, 0.2, function() log('moved') end)");
        Assert.True(World.RunUntil(() => Log().Contains('|')));
        Assert.Equal("end 10|moved", Log());
        Assert.Equal(new Vector3(10, 0, 0), box.transform.localPosition);
        // A second Tweener call with only the type returns the component added above.
        Assert.Same(box.GetComponent<TweenPosition>(), Get<UITweener>("C2S.Tweener(box, 0)"));
        Assert.Equal(new Vector3(5, 0, 0), mover.transform.position);
    }
}

public class LuaSysApiTests : LuaApi
{
    /// <summary>A server on 127.0.0.1 (OS-chosen port) answering each connection for 10 s at most; got is the first answer.</summary>
    static int Serve(Func<System.Net.Sockets.TcpClient, string> answer, out System.Threading.Tasks.Task<string> got)
    {
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint on return.
        var server = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        server.Start();
        var first = new System.Threading.Tasks.TaskCompletionSource<string>();
        // The accept loop polls Pending so it can stop after 10 s even when no client connects.
        // Only the first answer completes got. The finally completes it with null if none came, so
        // got.Result cannot block forever.
        System.Threading.Tasks.Task.Run(() =>
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                while (clock.ElapsedMilliseconds < 10000)
                {
                    if (!server.Pending()) { System.Threading.Thread.Sleep(10); continue; }
                    using (var c = server.AcceptTcpClient())
                    {
                        c.ReceiveTimeout = 5000;
                        // An exception in answer is printed, and the loop goes on to the next
                        // connection.
                        try { first.TrySetResult(answer(c)); } catch (Exception e) { Console.WriteLine("SERVE " + e.Message); }
                    }
                }
            }
            finally { server.Stop(); first.TrySetResult(null); }
        });
        got = first.Task;
        return ((System.Net.IPEndPoint)server.LocalEndpoint).Port;
    }

    [Fact]
    public void Events_On_Trigger_Off_Capture_UnCapture_call_Lua_with_the_data()
    {
        // While g captures the event, the trigger reaches only g, giving "cap 3" and no "on 3".
        // After UnCapture and Off, the last trigger reaches neither.
        Run(@"f = function(...) log('on', ...) end  g = function(...) log('cap', ...) end
            C2S.On(990101, f) C2S.Trigger(990101, 'a', 2)
            C2S.Capture(990101, g) C2S.Trigger(990101, 3)
            C2S.UnCapture(990101, g) C2S.Off(990101, f) C2S.Trigger(990101, 4)");
        Assert.Equal("on a 2|cap 3", Log());
    }

    [Fact]
    public void Timer_calls_back_on_time_and_stops_by_index()
    {
        // once's log shows it receives true and 0.05. rep keeps firing and counts into n, which
        // must pass 2.
        Run("once = C2S.Timer(function(e, i) log('once', e, i) end, 0.05, 0, -1) rep = C2S.Timer(function() n = (n or 0) + 1 end, 0.02)");
        Assert.True(World.RunUntil(() => Get<double>("n or 0") > 2 && Log() != ""));
        Assert.Equal("once true 0.05", Log().Substring(0, 14));
        // Calling Timer with a handle stops it. It returns true for the running rep and false for
        // once, which has already fired.
        Assert.Equal(new object[] { true, false }, Run("return C2S.Timer(rep), C2S.Timer(once)"));
        // n is read after a pause and again 0.2 s later; equal values show rep no longer fires.
        World.RunUntil(() => false, 0.1);
        double n = Get<double>("n");
        World.RunUntil(() => false, 0.2);
        Assert.Equal(n, Get<double>("n"));
    }

    [Fact]
    public void HttpGet_hands_the_response_body_to_Lua()
    {
        System.Threading.Tasks.Task<string> got;
        int port = Serve(c =>
        {
            var s = c.GetStream();
            var req = "";
            // Reads until the blank line that ends the request headers, then answers with a fixed
            // 5-byte body. The pause before closing gives the client time to read it.
            var buf = new byte[4096];
            while (!req.Contains("\r\n\r\n")) req += System.Text.Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length));
            var body = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 5\r\nConnection: close\r\n\r\nhello");
            s.Write(body, 0, body.Length);
            s.Flush();
            System.Threading.Thread.Sleep(200);
            return req;
        }, out got);
        Run("C2S.HttpGet('http://127.0.0.1:" + port + "/q', function(state, text) log(state, text) end, 'a=1')");
        // HTTP attempts time out in game time: frames here keep it close to real time.
        Assert.True(World.RunUntil(() => Log() != "", 10, 0.002f));
        // The callback is expected to receive state 2 and the body; got shows that the request
        // line was a GET for /q.
        Assert.Equal("2 hello", Log());
        Assert.StartsWith("GET /q", got.Result);
    }

    [Fact]
    public void Connect_reports_success_and_Send_reaches_the_server()
    {
        System.Threading.Tasks.Task<string> got;
        int port = Serve(c =>
        {
            var buf = new byte[64];
            int n = c.GetStream().Read(buf, 0, buf.Length);
            return System.Text.Encoding.ASCII.GetString(buf, 0, n);
        }, out got);
        // The callback sends only after a successful connect, so got holding 'ping' proves both
        // steps. The session is closed in finally, so later tests start without it.
        Run("C2S.Connect('127.0.0.1', " + port + ", function(ok) log('linked', ok) if ok then C2S.Send('ping') end end)");
        try
        {
            Assert.True(World.RunUntil(() => got.IsCompleted, 10));
            Assert.Equal("linked true", Log());
            Assert.Equal("ping", got.Result);
        }
        finally { Run("C2S.SessionClose()"); }
    }

    [Fact]
    public void ChangeSceneNoLoading_loads_the_scene_and_calls_Lua_back()
    {
        // SceneSys is initialised here only if no earlier test has done so.
        var scenes = MonoInstance<SceneSys>.Inst;
        if (!scenes.isInit) scenes.Init();
        Run("C2S.ChangeSceneNoLoading('lua_api_scene', function(ok) log('scene', ok) end)");
        Assert.True(World.RunUntil(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "lua_api_scene"));
        Assert.Equal("scene true", Log());
    }

    [Fact]
    public void Time_prefs_md5_and_channel()
    {
        // Cale splits 90061 s into 1 day, 1 hour, 1 minute and 1 second (86400 + 3600 + 60 + 1).
        // ToShortTime writes 25:01:01 with hours past a day, and ToSeconds reverses it. A missing
        // int pref reads 0, and a four-part time fails under pcall.
        var r = Run(@"C2S.SetPlayerPrefsStr('lua_api_s', 'v') C2S.SetPlayerPrefsInt('lua_api_i', 7)
            local d, h, m, s = C2S.Cale(90061)
            return d, h, m, s, C2S.ToShortTime(90061), C2S.ToSeconds('25:01:01'), C2S.GetPlayerPrefsStr('lua_api_s'),
              C2S.GetPlayerPrefsInt('lua_api_i'), C2S.GetPlayerPrefsInt('lua_api_none'), C2S.GetMd5('abc'), C2S.GetChannelID(), pcall(C2S.ToSeconds, '1:2:3:4')");
        // The digest is the standard MD5 of 'abc' in lower-case hex.
        Assert.Equal(new object[] { 1.0, 1.0, 1.0, 1.0, "25:01:01", 90061.0, "v", 7.0, 0.0, "900150983cd24fb0d6963f7d28e17f72", "0", false }, r[..12]);
        Assert.Equal("v", PlayerPrefs.GetString("lua_api_s"));
    }

    [Fact]
    public void SDK_pay_answers_unpaid_login_has_no_account_exit_and_reports_reach_the_SDK()
    {
        var sdk = GameRoot.Inst.GetComponent<LySDK>();
        // Handlers for 2005 to 2007 log their arguments. As asserted below, 2006 answers Pay, 2005
        // answers Login and 2007 answers ExitGame, while EnterGame lands in the SDK's reports
        // instead of Lua.
        Run(@"fs = {} for _, id in ipairs({ 2005, 2006, 2007 }) do fs[id] = function(...) log(id, ...) end C2S.On(id, fs[id]) end
            C2S.Pay('gem1') C2S.Login() C2S.ExitGame() C2S.EnterGame('r1')");
        Assert.Equal("2006 false gem1|2005 false no account service|2007", Log());
        Assert.Equal("EnterGame:r1", sdk.reports[^1]);
        Assert.Empty(sdk.unconsumed);
        // After MarkNextPayPaid the next Pay reports true, and PaySuccess leaves nothing
        // unconsumed.
        sdk.MarkNextPayPaid();
        Run("LOG = {} C2S.Pay('gem2')");
        Assert.Equal("2006 true gem2", Log());
        Run("C2S.PaySuccess('gem2')");
        Assert.Empty(sdk.unconsumed);
        // The handlers are removed so they log nothing in later tests that share the event system.
        Run("for id, f in pairs(fs) do C2S.Off(id, f) end");
    }
}
