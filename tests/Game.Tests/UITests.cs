/*
 * Tests NGUI-based game widgets in scenes built by Root: a UI root on layer 5 with an orthographic
 * UI camera and, when asked, a clipped scroll panel. Each test pumps frames with World.Frame or
 * World.RunUntil and checks positions, callbacks or material values. It then calls Done, which
 * destroys the root and runs one more frame so the destruction takes effect before the next test.
 * List builds the shared CircleList setup and records each data index it asks to fill.
 */
using System.Collections.Generic;
using System.Reflection;
using LuaInterface;
using UnityEngine;
using Xunit;

public class UITests
{
    /// <summary>
    /// Reading World.Root runs World's static constructor, so paths and folders exist before any
    /// test here.
    /// </summary>
    static UITests() { var _ = World.Root; }

    // UI Root > UI camera (layer 5) > optional clipped scroll view of clip width w.
    static GameObject Root(out UIPanel panel, float w = 0)
    {
        GameObject root = new GameObject("UIRootT");
        root.layer = 5;
        root.AddComponent<UIRoot>();
        GameObject cam = NGUITools.AddChild(root);
        Camera c = cam.AddComponent<Camera>();
        c.orthographic = true;
        c.orthographicSize = 1;
        c.cullingMask = 1 << 5;
        cam.AddComponent<UICamera>();
        panel = null;
        if (w <= 0) return root;
        panel = NGUITools.AddChild(cam).AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.baseClipRegion = new Vector4(0, 0, w, 100);
        panel.clipSoftness = Vector2.zero;
        panel.gameObject.AddComponent<UIScrollView>();
        return root;
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of a frame, so one frame is pumped to finish it.
    /// </summary>
    static void Done(GameObject go) { Object.Destroy(go); World.Frame(); }

    /// <summary>
    /// True when the transform exists and CalculateOffset needs no shift to bring it into the
    /// panel. A missing or destroyed transform gives false.
    /// </summary>
    static bool Inside(UIPanel p, Transform t) { return t && C2S.CalculateOffset(p, t.gameObject) == Vector3.zero; }

    // Ten entries (max 9) on five views of 90 units, spacing 100, one slot shown.
    static CircleList List(UIPanel panel, List<int> data)
    {
        GameObject grid = NGUITools.AddChild(panel.gameObject);
        for (int i = 0; i < 5; i++) NGUITools.AddWidget<UIWidget>(NGUITools.AddChild(grid)).SetDimensions(90, 90);
        CircleList list = grid.AddComponent<CircleList>();
        list.max = 9;
        list.onInitializeItem = (go, slot, index) => { data.Add(index); return true; };
        return list;
    }

    [Fact]
    public void CircleList_springs_to_an_item_over_frames_and_reports_the_move_end()
    {
        UIPanel panel;
        // A 100-wide clip with views spaced 100 apart shows exactly one slot.
        GameObject root = Root(out panel, 100);
        var data = new List<int>();
        int ends = 0;
        CircleList list = List(panel, data);
        list.onMoveEnd = () => ends++;
        list.ReInit();
        // ReInit fills the five views with indices 0 to 4, so the last five logged entries are
        // checked.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, data.GetRange(data.Count - 5, 5));
        // ReInit itself ends one move.
        Assert.Equal(1, ends);
        Assert.True(Inside(panel, list.transform.Find("0")));
        World.Frame();

        // Dragged past the start, it springs back; from then on every spring arrival ends a move.
        UIScrollView sv = panel.GetComponent<UIScrollView>();
        // Pressing, dragging 40 units right and releasing pulls the list before its first entry,
        // so it springs back and ends move two.
        sv.Press(true);
        sv.Drag(new Vector2(40, 0));
        sv.Press(false);
        Assert.True(World.RunUntil(() => ends == 2));
        Assert.True(Inside(panel, list.transform.Find("0")));

        bool arrived = false;
        data.Clear();
        // The animated move must not arrive within a single frame.
        list.MoveTo(7, false, false, () => arrived = true);
        World.Frame();
        Assert.False(arrived);
        Assert.True(World.RunUntil(() => arrived && ends >= 3));
        Assert.True(Inside(panel, list.transform.Find("7")));
        Assert.Contains(7, data);
        // Still five children: views are reused for new indices, not added.
        Assert.Equal(5, list.transform.childCount);

        // With its default arguments MoveTo lands at once, with no frames pumped before the check.
        list.MoveTo(2);
        Assert.True(Inside(panel, list.transform.Find("2")));
        Assert.True(ends >= 4);
        Done(root);
    }

    [Fact]
    public void CircleList_animated_move_to_the_shown_item_calls_back_once()
    {
        UIPanel panel;
        // A 300-wide clip shows three slots, so item 1 is already visible before the animated
        // move.
        GameObject root = Root(out panel, 300);
        var data = new List<int>();
        CircleList list = List(panel, data);
        list.ReInit();
        World.Frame();
        int calls = 0;
        list.MoveTo(1, false, false, () => calls++);
        for (int i = 0; i < 20; i++) World.Frame();
        Assert.Equal(1, calls);
        Assert.True(Inside(panel, list.transform.Find("1")));
        Done(root);
    }

    [Fact]
    public void CircleList_Next_stops_at_max_when_clamped_and_runs_on_when_looping()
    {
        UIPanel panel;
        GameObject root = Root(out panel, 100);
        var data = new List<int>();
        CircleList list = List(panel, data);
        list.preBtn = new GameObject("pre");
        list.nextBtn = new GameObject("next");
        list.ReInit();
        // At index 0 the previous button starts hidden.
        Assert.False(list.preBtn.activeSelf);
        // Twelve steps from 0 stop at max 9.
        for (int i = 0; i < 12; i++) list.Next();
        Assert.Equal(9, list.GetLastIndex());
        Assert.True(Inside(panel, list.transform.Find("9")));
        Assert.True(list.preBtn.activeSelf);
        Assert.False(list.nextBtn.activeSelf);
        list.Previous();
        Assert.Equal(8, list.GetLastIndex());
        Assert.True(list.nextBtn.activeSelf);

        // Add raises the clamp; Reduce takes the list back to the new last entry.
        list.Add(3);
        for (int i = 0; i < 6; i++) list.Next();
        Assert.Equal(12, list.GetLastIndex());
        list.Reduce(4);
        Assert.Equal(8, list.GetLastIndex());
        Assert.True(Inside(panel, list.transform.Find("8")));

        // A right-to-left loop list steps through its data indices the same way.
        list.SetLoop();
        list.direction = -1;
        list.ReInit();
        data.Clear();
        for (int i = 0; i < 12; i++) list.Next();
        Assert.Equal(12, list.GetLastIndex());
        Assert.True(Inside(panel, list.transform.Find("12")));
        Assert.Contains(12, data);
        for (int i = 0; i < 14; i++) list.Previous();
        Assert.Equal(-2, list.GetLastIndex());
        Assert.True(Inside(panel, list.transform.Find("-2")));
        Assert.Equal(5, list.transform.childCount);
        // The buttons sit outside the root, so Done would not remove them.
        Object.Destroy(list.preBtn);
        Object.Destroy(list.nextBtn);
        Done(root);
    }

    [Fact]
    public void CenterOnEx_springs_the_panel_or_hands_on_to_UICenterOnChild()
    {
        UIPanel panel;
        GameObject root = Root(out panel, 300);
        GameObject grid = NGUITools.AddChild(panel.gameObject);
        var items = new List<CenterOnEx>();
        for (int i = 0; i < 6; i++)
        {
            GameObject it = NGUITools.AddChild(grid);
            // Items sit 100 apart, so item 4 is at x = 400.
            it.transform.localPosition = new Vector3(i * 100, 0, 0);
            NGUITools.AddWidget<UIWidget>(it).SetDimensions(90, 90);
            items.Add(it.AddComponent<CenterOnEx>());
        }
        items[4].CenterOn();
        World.Frame();
        // After one frame the panel has not yet reached -400, so CenterOn springs the panel rather
        // than jumping.
        Assert.NotEqual(-400f, panel.transform.localPosition.x);
        Assert.True(World.RunUntil(() => !panel.GetComponent<SpringPanel>().enabled));
        // The panel ends at -400 while clipOffset ends at +400, keeping item 4 in the middle. The
        // last argument is a precision in decimal places.
        Assert.Equal(-400f, panel.transform.localPosition.x, 1);
        Assert.Equal(400f, panel.clipOffset.x, 1);

        // With a UICenterOnChild on the grid, CenterOn hands over to it: centeredObject becomes
        // item 1 and the clip settles at 100.
        UICenterOnChild center = grid.AddComponent<UICenterOnChild>();
        items[1].CenterOn();
        Assert.Same(items[1].gameObject, center.centeredObject);
        Assert.True(World.RunUntil(() => !panel.GetComponent<SpringPanel>().enabled));
        Assert.Equal(100f, panel.clipOffset.x, 1);
        Done(root);
    }

    [Fact]
    public void CAutoFullScreen_sizes_to_the_root_and_follows_screen_resizes_until_destroyed()
    {
        UIPanel panel;
        GameObject root = Root(out panel);
        UIRoot r = root.GetComponent<UIRoot>();
        // Fitting to width with a 1280 by 720 screen gives the background 1280 by 720.
        r.scalingStyle = UIRoot.Scaling.Constrained;
        r.fitWidth = true;
        UIWidget bg = NGUITools.AddWidget<UIWidget>(root);
        bg.gameObject.AddComponent<CAutoFullScreen>();
        World.Frame();
        Assert.Equal(1280, bg.width);
        Assert.Equal(720, bg.height);
        try
        {
            // On a square screen the height becomes 1280 and the width 2276, which matches 1280 ×
            // 16 / 9 rounded.
            Screen.SetResolution(1000, 1000, true);
            World.Frame();
            Assert.Equal(1280, bg.height);
            Assert.Equal(2276, bg.width);
            // Once the UI closes while its root stays, a resize no longer reaches it.
            CAutoFullScreen full = bg.GetComponent<CAutoFullScreen>();
            Object.Destroy(bg.gameObject);
            World.Frame();
            Screen.SetResolution(1280, 720, true);
            World.Frame();
            Assert.Equal(2276, bg.width);
            // An empty delegate has no invocation list, so null is mapped to an empty array before
            // looking for a handler owned by the destroyed component.
            System.Delegate[] handlers = UICamera.onScreenResize != null ? UICamera.onScreenResize.GetInvocationList() : new System.Delegate[0];
            Assert.DoesNotContain(handlers, d => d.Target == (object)full);
        }
        finally { Screen.SetResolution(1280, 720, true); }
        Done(root);
    }

    [Fact]
    public void Bars_follow_the_head_node_and_the_damage_bar_calls_Lua()
    {
        UIPanel panel;
        GameObject root = Root(out panel);
        Camera world = new GameObject("WorldCam").AddComponent<Camera>();
        world.orthographic = true;
        world.orthographicSize = 5;
        world.cullingMask = 1;
        world.transform.position = new Vector3(0, 0, -10);
        GameObject body = new GameObject("Body");
        body.AddComponent<FlashCtr>();
        // The info component is read after FlashCtr is added, so the test depends on it being
        // present then.
        CharacterBasicInfo info = body.GetComponent<CharacterBasicInfo>();
        foreach (string n in new[] { "top", "center", "buttom", "lHand", "rHand", "lFoot", "rFoot" })
            typeof(CharacterBasicInfo).GetField(n).SetValue(info, NGUITools.AddChild(body));
        // The head node sits 2 world units above the body.
        info.top.transform.localPosition = new Vector3(0, 2, 0);
        CharacterCtr ctr = body.AddComponent<CharacterCtr>();
        ctr.ResetData("7", -1, 0, 0, 0, 0, 0);

        HealthBar hp = NGUITools.AddChild(root).AddComponent<HealthBar>();
        hp.SetCharacter(ctr);
        World.Frame();
        // Moving the body one world unit to the right shifts the bar from -72 to 72 UI units, with
        // the height fixed at 244.
        Assert.Equal(-72f, hp.transform.localPosition.x, 2);
        body.transform.position = new Vector3(1, 0, 0);
        World.Frame();
        Assert.Equal(72f, hp.transform.localPosition.x, 2);
        Assert.Equal(244f, hp.transform.localPosition.y, 2);

        LuaState lua = new LuaState();
        lua.Start();
        lua.DoString("ended = 0 function onEnd() ended = ended + 1 end");
        DamageBar dmg = NGUITools.AddChild(root).AddComponent<DamageBar>();
        dmg.SetIndex(2);
        dmg.SetCharacter(ctr);
        // With index 2 on the same character, the damage bar sits at 246, 2 above the health bar.
        Assert.Equal(246f, dmg.transform.localPosition.y, 2);
        dmg.SetAnimationEndCallback(lua.GetFunction("onEnd"));
        // Lua numbers come back as double, so one call shows as 1.0.
        dmg.SendMessage("OnAnimationEnd");
        Assert.Equal(1.0, lua.DoString<double>("return ended"));
        lua.Dispose();
        Object.Destroy(world.gameObject);
        Object.Destroy(body);
        Done(root);
    }

    [Fact]
    public void UIDelayPlayer_switches_targets_on_in_delay_order()
    {
        GameObject go = new GameObject("Effect");
        // The object stays inactive until the private delay data is in place, so the player starts
        // with it.
        go.SetActive(false);
        UIDelayPlayer player = go.AddComponent<UIDelayPlayer>();
        var data = new DelayData[3];
        for (int i = 0; i < 3; i++) data[i] = new DelayData { targetObject = NGUITools.AddChild(go), delayTime = 0.1f * (i + 1) };
        typeof(UIDelayPlayer).GetField("delayData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(player, data);
        go.SetActive(true);
        var order = new List<int>();
        World.RunUntil(() =>
        {
            // Records each target the first frame it is active. Contains keeps an index from being
            // added twice.
            for (int i = 0; i < 3; i++) if (data[i].targetObject.activeSelf && !order.Contains(i)) order.Add(i);
            return order.Count == 3;
        }, 2);
        // RunUntil's result is not checked, but a timeout would leave order short and fail here.
        Assert.Equal(new[] { 0, 1, 2 }, order);
        Done(go);
    }

    [Fact]
    public void Materials_scroll_and_take_render_queues()
    {
        GameObject go = new GameObject("Fx");
        Material shared = new Material(Shader.Register("Unlit/T"));
        go.AddComponent<MeshRenderer>().sharedMaterial = shared;
        ScrollUVCS uv = go.AddComponent<ScrollUVCS>();
        uv.material = new Material(shared);
        SetRenderQueue rq = go.AddComponent<SetRenderQueue>();
        World.Frame();
        // After one frame both offset axes equal Time.time × 0.5.
        Assert.Equal(new Vector2(Time.time * 0.5f, Time.time * 0.5f), uv.material.mainTextureOffset);
        // Renderer.material gives this renderer its own material copy. The queue values are read
        // from that copy, which is why the shared material keeps its own queue.
        Assert.Equal(4000, go.GetComponent<Renderer>().material.renderQueue);
        rq.ChangeRenderQueue(3100);
        Assert.Equal(3100, go.GetComponent<Renderer>().material.renderQueue);
        Assert.NotEqual(3100, shared.renderQueue);
        Done(go);
    }

    [Fact]
    public void CParticles_copies_materials_follows_the_draw_call_and_clips()
    {
        UIPanel panel;
        GameObject root = Root(out panel, 300);
        UITexture tex = NGUITools.AddWidget<UITexture>(panel.gameObject);
        tex.mainTexture = new Texture2D(4, 4);
        GameObject fx = NGUITools.AddChild(tex.gameObject);
        Material src = new Material(Shader.Register("Particles/Additive"));
        fx.AddComponent<ParticleSystemRenderer>().sharedMaterial = src;
        Shader ui = Shader.Register("Hidden/KD/Particle/NormalAdditive_UI 1");
        CParticles cp = fx.AddComponent<CParticles>();
        cp.needClip = true;
        // The renderer's material is already a different object right after AddComponent.
        Material copy = fx.GetComponent<Renderer>().sharedMaterial;
        Assert.NotSame(src, copy);
        // The swap to the UI particle shader may take frames, so it waits up to two wall-clock
        // seconds.
        World.RunUntil(() => copy.shader == ui, 2);
        Assert.Equal(tex.drawCall.renderQueue + 1, copy.renderQueue);
        // The expected vector is half the 1280 by 720 screen (640, 360) over half the 300 by 100
        // clip (150, 50). That gives -640/150 and -360/50 = -7.2, then 1280/150 and 720/50 = 14.4.
        Assert.True(new Vector4(-640 / 150f, -7.2f, 1280 / 150f, 14.4f) == copy.GetVector("_ClipRange0"));
        // Only the copy changes shader. The source material still has the one registered under its
        // name.
        Assert.Same(src.shader, Shader.Find("Particles/Additive"));

        int before = copy.renderQueue;
        UIPanel front = NGUITools.AddChild(root).AddComponent<UIPanel>();
        NGUITools.AddWidget<UITexture>(front.gameObject).mainTexture = new Texture2D(4, 4);
        front.depth = -1;
        World.Frame();
        World.Frame();
        // Two frames after the front panel is added, the queue has gone up by one and still sits
        // one above the texture's draw call.
        Assert.Equal(before + 1, copy.renderQueue);
        Assert.Equal(tex.drawCall.renderQueue + 1, copy.renderQueue);
        Done(root);
    }

    [Fact]
    public void CImageText_places_pooled_sprites_where_NGUIText_reports_symbols()
    {
        UIPanel panel;
        GameObject root = Root(out panel);
        UIAtlas atlas = root.AddComponent<UIAtlas>();
        UISpriteData star = new UISpriteData { name = "star" };
        star.SetRect(0, 0, 20, 20);
        atlas.spriteList.Add(star);
        // Resolves the atlas name "icons" to this atlas and gives null for any other name.
        C2S.SetGetAtlas(n => n == "icons" ? atlas : null);
        var _ = MonoInstance<CImageText>.Inst;
        var reported = new List<Vector2>();
        var inner = NGUIText.GetExcuteBMSymbolCallBack;
        // Wraps the symbol callback to capture the reported positions, then passes every call
        // through to the original.
        NGUIText.GetExcuteBMSymbolCallBack = (t, s, p) => { reported.AddRange(p); inner(t, s, p); };
        try
        {
            UILabel label = NGUITools.AddWidget<UILabel>(root);
            label.text = "ab[img=icons/star|24|24|2]c";
            World.Frame();
            UISprite sp = label.GetComponentInChildren<UISprite>();
            Assert.Equal("[IMG]", sp.name);
            Assert.Equal(24, sp.width);
            // The |24|24|2 tag gives a 24-wide sprite moved 2 units right of the first reported
            // position.
            Assert.Equal(new Vector3(reported[0].x + 2, reported[0].y, 0), sp.transform.localPosition);

            label.text = "[img=icons/star]";
            World.Frame();
            // A tag without sizes reuses the same sprite and takes the atlas size of 20.
            Assert.Same(sp, label.GetComponentInChildren<UISprite>());
            Assert.Equal(20, sp.width);
            label.text = "none";
            World.Frame();
            // Text without an image tag takes the sprite off the label.
            Assert.NotSame(label.transform, sp.transform.parent);
        }
        finally
        {
            // Puts the original callback and atlas lookup back, even when an assert fails.
            NGUIText.GetExcuteBMSymbolCallBack = inner;
            C2S.SetGetAtlas(null);
        }
        Done(root);
    }

    [Fact]
    public void Test_components_Delay_hides_for_its_time_and_Demo_measures_with_its_label()
    {
        GameObject go = new GameObject("Delayed");
        GameObject child = NGUITools.AddChild(go);
        go.AddComponent<Delay>().delayTime = 0.3f;
        World.Frame();
        Assert.False(child.activeSelf);
        float start = Time.time;
        Assert.True(World.RunUntil(() => go.activeSelf && child.activeSelf));
        // The bound is 0.25 rather than 0.3 to leave room for the 0.05-second frame steps.
        Assert.True(Time.time - start >= 0.25f);

        var lines = new List<string>();
        Application.LogCallback log = (c, s, t) => lines.Add(c);
        Application.logMessageReceived += log;
        UILabel label = NGUITools.AddWidget<UILabel>(go);
        label.fontSize = 20;
        go.AddComponent<Demo>().label = label;
        World.Frame();
        Application.logMessageReceived -= log;
        // The expected entry is what Demo logs with a size-20 label.
        Assert.Contains("(30.0, 20.0)", lines);
        Done(go);
    }
}
