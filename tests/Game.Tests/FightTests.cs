/*
 * Exercises the fight-scene components in play. Each fight test loads a prefab from the test
 * bundle with With, advances game time through World.Frame, and checks transforms, animation clips
 * or particle systems. The hero prefab covers CharacterCtr placement, movement with a Lua end
 * callback, turning, freezing, death and reset. The hit prefab covers FightEffectCtr length, pause
 * and resume. The last test drives EffectMoveMgr on plain GameObjects. All tests share one World,
 * so each destroys what it creates before returning.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using LuaInterface;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FightTests
{
    /// <summary>
    /// Touches World.Root only for its side effect, so the shared world exists before any test
    /// creates objects or runs frames.
    /// </summary>
    static FightTests() { var _ = World.Root; }

    // Instantiates an asset of the test bundle and destroys it (and unloads the bundle) afterwards.
    static void With(string asset, Action<GameObject> body, [CallerFilePath] string src = "")
    {
        // The CallerFilePath default is this source file's path, so the Data folder is found
        // beside the tests wherever they sit; callers must not pass src.
        var bundle = AssetBundle.LoadFromFile(Path.Combine(Path.GetDirectoryName(src), "Data", "Fight", "fight.json"));
        var go = (GameObject)Object.Instantiate(bundle.LoadAsset<GameObject>(asset));
        // One frame runs before body so the new instance has been updated once. The finally
        // destroys it and unloads the bundle even when an assertion throws, so nothing lingers
        // into later tests.
        try { World.Frame(); body(go); }
        finally { Object.DestroyImmediate(go); bundle.Unload(false); }
    }

    /// <summary>
    /// Runs one frame per 0.05 s of requested time, so 0.4 gives 8 frames. Subtracting 0.001
    /// absorbs float drift in t, so a sum landing a hair under 0.4 does not add a ninth frame.
    /// </summary>
    static void Frames(float seconds) { for (float t = 0; t < seconds - 0.001f; t += 0.05f) World.Frame(); }

    /// <summary>
    /// Positions are compared within 0.01 units, since movement over frames leaves small float
    /// error.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }

    [Fact]
    public void Character_is_placed_moves_turns_freezes_and_dies()
    {
        With("hero", go =>
        {
            var ctr = go.GetComponent<CharacterCtr>();
            var anim = go.GetComponentInChildren<Animation>();
            Assert.True(anim.IsPlaying("idle"));
            // Judging by the assertions below, these arguments place the hero at (5, 0, 2) facing
            // 30 degrees about y. Node 0 sits 2 units above that point, and node 6 is the rFoot
            // transform.
            ctr.ResetData("7", 5, 0, 2, 0, 30, 0);
            Assert.True(Near(new Vector3(5, 0, 2), go.transform.position));
            Assert.Equal(30f, go.transform.eulerAngles.y, 2);
            Assert.True(Near(new Vector3(5, 2, 2), ctr.GetNodePosition(0)));
            Assert.Equal("rFoot", ctr.GetNodeTransform(6).name);

            using (var lua = new LuaState())
            {
                lua.DoString("done = 0 function onEnd() done = done + 1 end");
                // Moves to (8, 0, 2) with 0.5 as the duration argument and onEnd as the end
                // callback. After 0.4 s the hero is still short of x = 8 and done is 0; done must
                // reach 1 within one more second, with the hero at the target.
                ctr.Move(8, 0, 2, 0.5f, lua.GetFunction("onEnd"));
                Frames(0.4f);
                Assert.True(go.transform.position.x < 8);
                Assert.Equal(0.0, Convert.ToDouble(lua["done"]));
                Assert.True(World.RunUntil(() => Convert.ToDouble(lua["done"]) == 1, 1));
                Assert.True(Near(new Vector3(8, 0, 2), go.transform.position));
            }

            // Reverse is expected to turn the hero half a turn: 30 + 180 = 210 degrees after 0.3
            // s.
            ctr.Reverse();
            Frames(0.3f);
            Assert.Equal(210f, go.transform.eulerAngles.y, 2);

            // While frozen, the idle clip's time must not advance; Freeze(false, false) lets it
            // run again.
            ctr.Freeze(true);
            float t = anim["idle"].time;
            Frames(0.2f);
            Assert.Equal(t, anim["idle"].time);
            ctr.Freeze(false, false);
            Frames(0.1f);
            Assert.True(anim["idle"].time > t);

            // After death and Reset, position and rotation return to the ResetData values. The
            // dead clip keeps playing and idle does not resume.
            ctr.Dead(1);
            World.Frame();
            Assert.True(anim.IsPlaying("dead"));
            Frames(1.5f);
            ctr.Reset();
            Frames(0.5f);
            Assert.True(Near(new Vector3(5, 0, 2), go.transform.position));
            Assert.Equal(30f, go.transform.eulerAngles.y, 2);
            Assert.True(anim.IsPlaying("dead"));
            Assert.False(anim.IsPlaying("idle"));
        });
    }

    [Fact]
    public void ResetRotation_turns_the_short_way_across_zero()
    {
        With("hero", go =>
        {
            var ctr = go.GetComponent<CharacterCtr>();
            // ResetData stores 10 degrees as the rotation to return to. The transform is then
            // forced to 300, so ResetRotation has to turn back to 10.
            ctr.ResetData("9", 0, 0, 0, 0, 10, 0);
            go.transform.localRotation = Quaternion.Euler(0, 300, 0);
            ctr.ResetRotation();
            // From 300 on through 360 to 10, never back through the angles in between.
            for (int i = 0; i < 6; i++)
            {
                World.Frame();
                float y = go.transform.eulerAngles.y;
                Assert.True(y > 299.99f || y < 10.01f, "y = " + y);
            }
            // Six frames are enough to finish the 70-degree turn, 300 to 360 and then 0 to 10.
            Assert.Equal(10f, go.transform.eulerAngles.y, 2);
        });
    }

    [Fact]
    public void A_second_freeze_is_ignored_until_unfrozen()
    {
        With("hero", go =>
        {
            var ctr = go.GetComponent<CharacterCtr>();
            var anim = go.GetComponentInChildren<Animation>();
            ctr.ResetData("8", 0, 0, 0, 0, 0, 0);
            // Stun(false, false) between the two freezes is expected to let the clip run again.
            // The second Freeze(true) is dropped because the first was never released by
            // Freeze(false, ...).
            ctr.Freeze(true);
            ctr.Stun(false, false);
            ctr.Freeze(true);
            float t = anim["idle"].time;
            Frames(0.2f);
            Assert.True(anim["idle"].time > t);
            // Only after an explicit unfreeze does a new Freeze(true) stop the clip.
            ctr.Freeze(false, false);
            ctr.Freeze(true);
            t = anim["idle"].time;
            Frames(0.2f);
            Assert.Equal(t, anim["idle"].time);
        });
    }

    [Fact]
    public void Light_direction_and_colour_share_the_renderer_block()
    {
        With("hero", go =>
        {
            var ctr = go.GetComponent<CharacterCtr>();
            var r = go.GetComponentInChildren<MeshRenderer>();
            // SetLightDirection and ShaderMgr.SetColor both write the renderer's
            // MaterialPropertyBlock. Reading the block back must show both values, so neither
            // write replaced the other's. The call with a null renderer must return without
            // throwing.
            ctr.SetLightDirection(new Vector4(1, 2, 3, 0));
            ShaderMgr.SetColor(r, ShaderPID.Color, Color.red);
            ShaderMgr.SetColor(null, ShaderPID.Color, Color.red);
            var block = new MaterialPropertyBlock();
            r.GetPropertyBlock(block);
            Assert.Equal(Color.red, block.GetColor("_Color"));
            Assert.Equal(new Vector4(1, 2, 3, 0), block.GetVector("_LightDir"));
        });
    }

    [Fact]
    public void Effect_length_pause_and_resume()
    {
        With("hit", go =>
        {
            var fx = go.GetComponent<FightEffectCtr>();
            var a = go.transform.Find("a").GetComponent<ParticleSystem>();
            var b = go.transform.Find("b").gameObject;
            // a: 1 + 0.5; b: no rate, so delay 0.5 + lifetime 1.2, plus its 0.3 delay player entry.
            Assert.Equal(2.0f, fx.GetEffectLength(), 3);
            Assert.True(a.isPlaying);
            Assert.False(b.activeSelf);
            fx.Pause();
            Assert.False(a.isPlaying);
            Frames(0.5f);
            Assert.False(b.activeSelf);
            fx.Resume();
            Assert.True(a.isPlaying);
            Assert.True(World.RunUntil(() => b.activeSelf, 1));
        });
    }

    [Fact]
    public void Resume_leaves_parts_that_ended_before_the_pause_stopped()
    {
        With("hit", go =>
        {
            var fx = go.GetComponent<FightEffectCtr>();
            var a = go.transform.Find("a").GetComponent<ParticleSystem>();
            var b = go.transform.Find("b").GetComponent<ParticleSystem>();
            // a ends after 1.5 s; b, switched on at 0.3 s, runs until 2.0 s.
            Frames(1.7f);
            Assert.False(a.isPlaying);
            Assert.True(b.isPlaying);
            fx.Pause();
            Assert.False(b.isPlaying);
            fx.Resume();
            Assert.True(b.isPlaying);
            Assert.False(a.isPlaying);
        });
    }

    [Fact]
    public void A_looping_emitting_system_gives_length_minus_one()
    {
        With("hit", go =>
        {
            var a = go.transform.Find("a").GetComponent<ParticleSystem>();
            var main = a.main;
            main.loop = true;
            // With loop on and emission enabled the effect never ends, which is reported as -1.
            Assert.Equal(-1f, go.GetComponent<FightEffectCtr>().GetEffectLength());
        });
        With("hit", go =>
        {
            var a = go.transform.Find("a").GetComponent<ParticleSystem>();
            var main = a.main;
            main.loop = true;
            var emission = a.emission;
            emission.enabled = false;
            // A looping system that emits nothing no longer counts as endless, so the length falls
            // back to the 2.0 of the other parts.
            Assert.Equal(2.0f, go.GetComponent<FightEffectCtr>().GetEffectLength(), 3);
        });
    }

    [Fact]
    public void Effect_moves_on_the_curve_by_type()
    {
        var mgrGo = new GameObject("EffectMoveMgr");
        var mgr = mgrGo.AddComponent<EffectMoveMgr>();
        var target = new GameObject("target");
        var fx = new GameObject("fx");
        var still = new GameObject("still");
        try
        {
            // Adding the component is expected to register it as EffectMoveMgr.Instance.
            Assert.Same(mgr, EffectMoveMgr.Instance);
            target.transform.position = new Vector3(4, 0, 0);
            // Type 21 moves fx towards the target, while type 99 is expected to leave still at the
            // origin. The final (4, 1, 0) is the target's (4, 0, 0) plus the 0, 1, 0 arguments.
            EffectMoveMgr.Instance.MoveEffect(fx, 21, target.transform, 0, 1, 0, 500, 2);
            EffectMoveMgr.Instance.MoveEffect(still, 99, target.transform, 0, 1, 0, 500, 2);
            Frames(0.25f);
            // Halfway along the curve through the raised control point: well above the straight line.
            Assert.True(fx.transform.position.y > 1.2f);
            Assert.True(fx.transform.forward.x > 0.5f);
            Frames(0.3f);
            Assert.True(Near(new Vector3(4, 1, 0), fx.transform.position));
            Assert.Equal(Vector3.zero, still.transform.position);
        }
        finally
        {
            // These objects live outside With, so they are destroyed here.
            Object.DestroyImmediate(mgrGo); Object.DestroyImmediate(target); Object.DestroyImmediate(fx); Object.DestroyImmediate(still);
        }
    }
}
