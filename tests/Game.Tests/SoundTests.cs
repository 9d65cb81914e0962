using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SoundTests
{
    static SoundTests() { var _ = World.Root; }

    static readonly string Dir = Path.Combine(World.StreamingAssets, "AssetBundles", "Android");
    static readonly string[] Files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "../../../Data/Sound"));

    /// <summary>The test clips' bundles in the packaged folder, and the sound system as FS_GameInit.Step2 points it.</summary>
    static SoundSys Start()
    {
        Directory.CreateDirectory(Dir);
        foreach (var f in Files) File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)), true);
        ResourceMgr.Instance.UpdateLoadResDataTable();
        var sound = MonoInstance<SoundSys>.Inst;
        sound.Init();
        SoundSys.C_LoadAudioClip = ResourceMgr.Instance.LoadAudioSync;
        SoundSys.C_ReleseAudioClip = ResourceMgr.Instance.ReleaseAudio;
        return sound;
    }

    static void Stop()
    {
        foreach (var f in Files) File.Delete(Path.Combine(Dir, Path.GetFileName(f)));
    }

    static AudioSource Playing(SoundSys sound, string clip)
    {
        return Array.Find(sound.GetComponents<AudioSource>(), s => s.enabled && s.clip && s.clip.name == clip);
    }

    [Fact]
    public void Bundled_clips_play_once_on_the_pool_or_loop_on_channel_1_and_obey_stop_pause_mute()
    {
        try
        {
            var sound = Start();

            Assert.Equal(0, sound.Play(-1, "sound/none", true));
            Assert.True(sound.GetComponents<AudioSource>().Length >= 4);

            // A one-shot on a pooled source: early callTime call once, end after the clip's 0.3 s, back to the pool.
            int calls = 0;
            float start = Time.time;
            int id = sound.Play(-1, "sound/click", true, () => calls++, 0.1f);
            Assert.True(id >= 1000);
            World.Frame();
            var src = Playing(sound, "click");
            Assert.True(src.isPlaying && !src.loop);
            Assert.False(src.mute);
            Assert.True(World.RunUntil(() => calls == 1));
            Assert.InRange(Time.time - start, 0.1f, 0.25f);
            Assert.True(World.RunUntil(() => src.clip == null));
            Assert.InRange(Time.time - start, 0.3f, 0.5f);
            Assert.Equal(1, calls);
            Assert.False(src.isPlaying);
            Assert.Equal(id, sound.PlayOneShot("sound/click", true, 7));

            // Paused, the one-shot holds; StopByType ends it and frees the source.
            World.Frame();
            sound.Pause(id);
            World.RunUntil(() => false, 0.5);
            Assert.False(src.isPlaying);
            Assert.Same(src, Playing(sound, "click"));
            sound.Pause(id, false);
            Assert.True(src.isPlaying);
            sound.StopByType(7);
            World.Frame();
            Assert.Null(src.clip);

            // A loop on resident channel 1 plays past its length until Stop.
            Assert.Equal(1, sound.Play(1, "sound/bgm"));
            World.RunUntil(() => false, 0.6);
            var bgm = Playing(sound, "bgm");
            Assert.True(bgm.isPlaying && bgm.loop);
            sound.Stop(1);
            Assert.False(bgm.isPlaying);

            // Mute and volume on a key above 1 reach every pooled source each frame.
            int a = sound.PlayOneShot("sound/click", true), b = sound.PlayOneShot("sound/bgm", true);
            Assert.NotEqual(a, b);
            sound.SetMute(2, true);
            sound.SetVolume(2, 40);
            World.Frame();
            Assert.True(Playing(sound, "click").mute && Playing(sound, "bgm").mute);
            Assert.Equal(0.4f, Playing(sound, "bgm").volume, 3);
            sound.SetMute(2, false);
            sound.SetVolume(2, 100);
            World.RunUntil(() => Playing(sound, "click") == null && Playing(sound, "bgm") == null);
        }
        finally { Stop(); }
    }

    // How many plays hold the clip now (SoundSys unloads a clip only once this is 0).
    static int Uses(string audio)
    {
        var clips = (System.Collections.IDictionary)typeof(SoundSys).GetField("_myClipDatas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        var data = clips[audio];
        return data == null ? 0 : (int)data.GetType().GetField("count").GetValue(data);
    }

    [Fact]
    public void Stopped_loops_and_replaced_plays_give_back_their_source_and_clip()
    {
        try
        {
            var sound = Start();
            int bgm = Uses("sound/bgm"), click = Uses("sound/click");

            // A loop on a pooled source, ended by Stop or StopByType, frees the source and its clip.
            int id = sound.Play(-1, "sound/bgm");
            World.Frame();
            Assert.Equal(bgm + 1, Uses("sound/bgm"));
            sound.Stop(id);
            World.Frame();
            Assert.Equal(bgm, Uses("sound/bgm"));
            Assert.Equal(id, sound.PlayOneShot("sound/bgm", false, 3));
            World.Frame();
            Assert.True(Playing(sound, "bgm").loop);
            sound.StopByType(3);
            World.Frame();
            Assert.Null(Playing(sound, "bgm"));
            Assert.Equal(bgm, Uses("sound/bgm"));
            Assert.Equal(id, sound.PlayOneShot("sound/click", true));

            // Switching channel 2 from a loop to another clip gives back the loop's clip.
            Assert.Equal(2, sound.Play(2, "sound/bgm"));
            World.Frame();
            Assert.Equal(2, sound.Play(2, "sound/click", true));
            Assert.Equal(bgm, Uses("sound/bgm"));
            Assert.True(World.RunUntil(() => Playing(sound, "click") == null));
            Assert.Equal(click, Uses("sound/click"));
        }
        finally { Stop(); }
    }
}
