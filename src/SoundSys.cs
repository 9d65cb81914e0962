/*
 * Plays sounds through a pool of AudioSource components added to this object's GameObject, each
 * wrapped in a SourceData. Clips are loaded lazily through the C_LoadAudioClip delegate and
 * reference-counted per path in ClipData. Play picks or creates a source, takes the clip and
 * registers a PlayData record, but nothing sounds until the next LateUpdate. There ExcuteAllPlay
 * starts pending records, counts down one-shots and callback timers, recycles finished records,
 * and frees idle sources and clips after 60 seconds. Awake creates resident sources 1 to 4, and
 * sources made on demand take ids from 1000 upward; all bookkeeping lives in static tables.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[SingletonAttribute]
/// <summary>
/// 声音管理器
/// </summary>
public class SoundSys : MonoInstance<SoundSys>
{
    /// <summary>
    /// One pooled AudioSource with its id and state; used and resident decide whether GetSource may
    /// hand it out for an unnamed play and whether the idle sweep may destroy it.
    /// </summary>
    class SourceData//管理音源
    {
        public int index;                   //声源Id
        public AudioSource source;          //声源
        /// <summary>
        /// Set at creation and at each play start; the idle sweep destroys an unused non-resident
        /// source once this is more than 60 seconds old, counted from that start rather than from
        /// the end of the sound.
        /// </summary>
        public float lasttime = 0;          //一次使用结束后时间点-步失真
        /// <summary>
        /// Only the four Awake sources are resident: free lookup never hands them out, recycling
        /// never marks them unused and the sweep never destroys them.
        /// </summary>
        public bool resident = false;       //常驻
        public bool used = false;           //是否依旧在使用

        /// <summary>
        /// Set by PlayOneShot and matched by StopByType.
        /// </summary>
        public int type = 0;                //音频类型
        /// <summary>
        /// While true, ExcuteAllPlay neither counts down nor finishes this source's play.
        /// </summary>
        public bool pause = false;          //是否暂停

        /// <summary>
        /// The record currently attached; Play reuses it for the next sound, and recycling sets it
        /// to null.
        /// </summary>
        public PlayData play;               //播放的数据

        public void Use()
        { used = true; }
        public void UnUse()
        { used = false; }

        /// <summary>
        /// 清理
        /// </summary>
        public void Clear()
        {
            // Destroys only the AudioSource component, not the shared GameObject that holds every
            // source.
            if (source)
                GameObject.Destroy(source);

            index = 0;
            lasttime = 0f;
        }
    }
    /// <summary>
    /// One entry per clip path, created on first request and never removed; the AudioClip inside is
    /// loaded on demand and can be unloaded and loaded again.
    /// </summary>
    class ClipData//管理音频
    {
        public string audio;                //音频资源路径
        public AudioClip clip;              //音频资源
        public float time;                  //当前音频资源时长

        /// <summary>
        /// Number of plays holding the clip: raised by each successful Use, lowered at recycling.
        /// </summary>
        public int count = 0;               //使用次数
        /// <summary>
        /// Time of the last release; once count is zero, the clip is unloaded after this is more
        /// than 60 seconds old.
        /// </summary>
        public float lasttime;              //一次使用结束后时间点-步失真

        /// <summary>
        /// 使用音频
        /// </summary>
        /// <returns></returns>
        public AudioClip Use()
        {
            // Loads only when no clip is held and a loader is set; the length is cached as the
            // one-shot play time.
            if (clip == null && C_LoadAudioClip != null)
            {
                clip = C_LoadAudioClip(audio);
                if (clip != null)
                {
                    time = clip.length;
                }
            }
            // Counts only a clip that exists, so a failed load leaves count unchanged and Play
            // gives up.
            if (clip)
            {
                count++;
            }
            return clip;
        }

        /// <summary>
        /// 不使用当前音频
        /// </summary>
        public void UnUse()
        {
            // Never goes below zero, so an extra release is ignored and does not refresh lasttime.
            if (count > 0)
            {
                count--;
                lasttime = Time.realtimeSinceStartup;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void UnLoad()
        {
            if (clip != null)
            {
                // Without a release delegate the reference is still dropped; the sweep only calls
                // this when one is set.
                if (C_ReleseAudioClip != null)
                {
                    C_ReleseAudioClip(clip);
                }
                clip = null;
            }
        }
    }
    /// <summary>
    /// State of one play: time is seconds left for a one-shot and -1 for a loop, callTime is the
    /// delay before the callback, and isPlay becomes true on the first ExcuteAllPlay pass after
    /// Play.
    /// </summary>
    class PlayData
    {
        /// <summary>
        /// 声源
        /// </summary>
        public SourceData source;
        /// <summary>
        /// 音频资源
        /// </summary>
        public string audio;
        /// <summary>
        /// 当前音频资源播放结束后的回调
        /// </summary>
        public CAction call;
        /// <summary>
        /// 回调时间
        /// </summary>
        public float callTime;
        /// <summary>
        /// 当前音频时长
        /// </summary>
        public float time;
        /// <summary>
        /// 是否开始播放
        /// </summary>
        public bool isPlay;
        /// <summary>
        /// 是否已停止播放
        /// </summary>
        public bool stop;
    }

    /// <summary>
    /// 初始化音源数
    /// </summary>
    const int C_INIT_AUDIO_SOURCE_COUNT = 4;

    /// <summary>
    /// 是否开启声音
    /// </summary>
    public static bool G_IS_OPEN = true;

    /// <summary>
    /// 使用的声源id
    /// </summary>
    static int G_AUTO_INDEX = 1000;

    /// <summary>
    /// 声源的gameobject缓存
    /// </summary>
    static readonly Dictionary<int, GameObject> _mySoundGo = new Dictionary<int, GameObject>();
    /// <summary>
    /// 声源数据
    /// </summary>
    static readonly List<SourceData> _mySourceDatas = new List<SourceData>();
    /// <summary>
    /// 资源数据
    /// </summary>
    static readonly Dictionary<string, ClipData> _myClipDatas = new Dictionary<string, ClipData>();
    /// <summary>
    /// 正在播放的数据
    /// </summary>
    static readonly List<PlayData> _myCurrentPlayDatas = new List<PlayData>();
    /// <summary>
    /// 正播放完毕的数据
    /// </summary>
    static readonly List<PlayData> _removedPlayDatas = new List<PlayData>();
    /// <summary>
    /// 音量
    /// </summary>
    static float G_NORMAL_VOLUME = 1f;

    /// <summary>
    /// 声音是否关闭
    /// </summary>
    static bool G_MUTE_SOUND = false;

    /// <summary>
    /// 删除声源缓存时间60秒
    /// </summary>
    const long C_DELETE_SOURCE_TIME = 60;

    /// <summary>
    /// 加载资源
    /// </summary>
    public static RAction<string, AudioClip> C_LoadAudioClip;

    /// <summary>
    /// 释放资源
    /// </summary>
    public static CAction<AudioClip> C_ReleseAudioClip;

    /// <summary>
    /// 获取声源
    /// </summary>
    /// <param name="index"></param>
    /// <param name="create"></param>
    /// <returns></returns>
    SourceData GetSource(int index = -1, bool create = false)
    {
        SourceData source = null;

        if (_mySourceDatas.Count > 0)
        {
            // A positive index asks for that exact source; zero or below asks for the first source
            // that is neither used nor resident.
            if (index > 0)
            {
                for (int i = 0, max = _mySourceDatas.Count; i < max; i++)
                {
                    source = _mySourceDatas[i];

                    if (source != null && source.index == index)
                    {
                        return source;
                    }
                }
            }
            else
            {
                for (int i = 0, max = _mySourceDatas.Count; i < max; i++)
                {
                    source = _mySourceDatas[i];

                    if (source != null && !source.used && !source.resident)
                    {
                        return source;
                    }
                }
            }
        }

        // A new source is added only with create, and it keeps the asked index when positive, so
        // Awake gets ids 1 to 4 while unnamed plays get 1000, 1001 and so on.
        if (create)
        {
            index = index > 0 ? index : G_AUTO_INDEX++;

            GameObject go = gameObject;

            AudioSource a = go.AddComponent<AudioSource>();
            a.enabled = false;

            source = new SourceData { source = a, lasttime = Time.realtimeSinceStartup, index = index };

            _mySourceDatas.Add(source);

            return source;
        }

        return null;
    }

    /// <summary>
    /// 使用中
    /// </summary>
    /// <param name="source"></param>
    /// <param name="state"></param>
    void SetUsed(SourceData source, bool state)
    {
        if (source != null)
        {
            source.used = state;
        }
    }

    ClipData GetClip(string clipName)
    {
        if (!string.IsNullOrEmpty(clipName))
        {
            ClipData data = null;
            // Any non-empty name gets an entry even if its clip never loads; a null or empty name
            // yields null.
            if (!_myClipDatas.ContainsKey(clipName))
            {
                data = new ClipData { audio = clipName, count = 0, time = 0 };
                _myClipDatas[clipName] = data;
            }
            data = _myClipDatas[clipName];
            return data;
        }
        return null;
    }

    /// <summary>
    /// 执行所有播放
    /// </summary>
    void ExcuteAllPlay()
    {
        // Real time drives the idle sweeps, while the play and callback countdowns use the scaled
        // Time.deltaTime.
        float time = Time.realtimeSinceStartup;
        if (_myCurrentPlayDatas.Count > 0)
        {
            int max = _myCurrentPlayDatas.Count;
            // Walks backwards so RemoveAt on null records keeps the indices of the entries not yet
            // visited valid.
            for (int i = max - 1; i >= 0; i--)
            {
                //整理当前列表
                PlayData data = _myCurrentPlayDatas[i];

                if (data == null)
                {
                    _myCurrentPlayDatas.RemoveAt(i);
                    continue;
                }

                //只进行一次播放
                if (!data.isPlay)
                {
                    // A record's first pass only starts the sound and stamps the source; counting
                    // starts on the next pass.
                    data.isPlay = true;
                    data.source.lasttime = time;
                    data.source.source.enabled = true;
                    data.source.source.Play();
                }
                else if ((data.time > 0 || data.stop) && !data.source.pause)
                {
                    // Looping plays (time -1) end here only when stopped, and paused sources neither
                    // count down nor end here.
                    data.time -= Time.deltaTime;

                    // A callback with a positive callTime fires once when that delay runs out and
                    // is then cleared, so it does not fire again at the end. For example, a
                    // 3-second one-shot with callTime 1 calls back after about 1 second. With
                    // callTime 0 the callback fires when the play ends instead.
                    if (data.call != null && data.callTime > 0)
                    {
                        data.callTime -= Time.deltaTime;

                        if (data.callTime <= 0)
                        {
                            data.call();
                            data.call = null;
                        }
                    }

                    // A finished one-shot or a stopped play calls its callback once and is queued
                    // for recycling.
                    if (data.time <= 0 || data.stop)
                    {
                        //播放回调
                        if (data.call != null) { data.call(); }

                        //播放结束
                        data.call = null;
                        // Collected here and recycled after the walk, which also releases the
                        // clip.
                        _removedPlayDatas.Add(data);
                    }
                }

                // Every source but index 1 is forced to the global volume and mute on each pass,
                // so SetVolume or SetMute with a key above 1 reaches all playing sounds except
                // source 1.
                if (data.source.index > 1)
                {
                    if (data.source.source.volume != G_NORMAL_VOLUME)
                    { data.source.source.volume = G_NORMAL_VOLUME; }

                    if (data.source.source.mute != G_MUTE_SOUND)
                    { data.source.source.mute = G_MUTE_SOUND; }
                }
            }
        }

        //回收声源
        if (_removedPlayDatas.Count > 0)
        {
            foreach (PlayData data in _removedPlayDatas)
            {
                if (data != null)
                {
                    _myCurrentPlayDatas.Remove(data);
                    // Resident sources keep their used flag, which free lookup ignores for them
                    // anyway.
                    if (!data.source.resident)
                    {
                        data.source.UnUse();
                    }
                    data.source.play = null;
                    // Detaches the clip from the component, then lowers the clip's count so the
                    // unload sweep can see it idle.
                    data.source.source.clip = null;

                    //释放资源
                    ClipData clip = GetClip(data.audio);
                    if (clip != null)
                    { clip.UnUse(); }
                }
            }

            _removedPlayDatas.Clear();
        }

        if (_mySourceDatas.Count > 0)
        {
            for (int i = _mySourceDatas.Count - 1; i >= 0; i--)
            {
                SourceData source = _mySourceDatas[i];
                // Sweeps unused, non-resident sources idle for over 60 seconds; the backward walk
                // keeps RemoveAt safe for the entries still to visit.
                if (source != null && !source.used && !source.resident && time - source.lasttime > C_DELETE_SOURCE_TIME)
                {
                    source.Clear();
                    _mySourceDatas.RemoveAt(i);
                }
            }
        }


        if (_myClipDatas.Count > 0)
        {
            //持续60秒不使用则释放
            foreach (KeyValuePair<string, ClipData> item in _myClipDatas)
            {
                // Unloads a loaded clip that has no holders and no release for 60 seconds, but
                // only when a release delegate is set; the entry stays for a later reload.
                if (item.Value.clip && item.Value.count <= 0 && time - item.Value.lasttime > C_DELETE_SOURCE_TIME)
                {
                    if (C_ReleseAudioClip != null)
                    {
                        item.Value.UnLoad();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放lopping型声音
    /// 背景：一般背景音乐需要循环
    /// </summary>
    /// <param name="index"></param>
    /// <param name="audio"></param>
    /// <param name="isOnce">循环次数</param>
    public int Play(int index, string audio, bool isOnce = false, CAction endCall = null, float callTime = 0)
    {
        // Creates a source if none fits, so an unnamed request always reaches the clip step; index
        // then holds the failure result 0 until the play is set up.
        SourceData source = GetSource(index, true);
        index = 0;

        if (source != null)
        {
            ClipData clip = GetClip(audio);
            if (clip != null)
            {
                // If the clip cannot be loaded, the source is left untouched and 0 is returned.
                AudioClip c = clip.Use();
                if (c)
                {
                    source.Use();
                    source.source.Stop();
                    source.source.clip = c;
                    // With isOnce false the sound loops; PlayOneShot passes its own isOnce
                    // through, so it loops by default too.
                    source.source.loop = !isOnce;

                    // Reusing the source's record means a source carries at most one play, and a
                    // new Play replaces the sound in place.
                    PlayData data = source.play ?? new PlayData();
                    // A record still playing gives back its clip before it takes the new one.
                    if (source.play != null)
                        GetClip(data.audio).UnUse();
                    source.play = data;
                    data.source = source;
                    data.audio = audio;
                    data.call = endCall;
                    data.callTime = callTime;
                    data.isPlay = false;
                    data.stop = false;
                    // A loop gets -1, so ExcuteAllPlay skips its countdown until it is stopped; a
                    // one-shot counts down the clip length.
                    data.time = isOnce ? clip.time : -1;

                    if (!_myCurrentPlayDatas.Contains(data))
                    { _myCurrentPlayDatas.Add(data); }

                    // For example, the first unnamed play on a fresh system returns 1000.
                    index = source.index;
                }
            }
        }

        return index;
    }

    /// <summary>
    /// 播放oneshot型声音
    /// 地方：适用于音效播放
    /// </summary>
    /// <param name="audio"></param>
    /// <param name="isOnce"></param>
    /// <param name="type"></param>
    public int PlayOneShot(string audio, bool isOnce = false, int type = 0)
    {
        int index = Play(-1, audio, isOnce);
        SourceData source = GetSource(index);
        if (source != null)
        { source.type = type; }
        return index;
    }

    /// <summary>
    /// 按类型停止
    /// </summary>
    /// <param name="type"></param>
    public void StopByType(int type)
    {
        foreach (SourceData data in _mySourceDatas)
        {
            // Only plays already started are flagged; the next ExcuteAllPlay fires their callback
            // and recycles them.
            if (data != null && data.play != null && data.play.isPlay && data.type == type)
            {
                data.play.stop = true;
            }
        }
    }

    /// <summary>
    /// 停止播放声音
    /// </summary>
    /// <param name="key"></param>
    public void Stop(int key)
    {
        SourceData source = GetSource(key);

        // A paused AudioSource reports not playing, so Stop leaves it alone; otherwise the stop
        // flag lets the next pass recycle the play and fire its callback.
        if (source != null && source.source.isPlaying)
        {
            source.source.Stop();
            source.play.stop = true;
            source.source.enabled = false;
        }
    }
    /// <summary>
    /// 暂停播放声音
    /// </summary>
    /// <param name="key"></param>
    public void Pause(int key, bool state = true)
    {
        SourceData source = GetSource(key);

        if (source != null)
        {
            // The flag is stored even when nothing is playing; it freezes the countdown in
            // ExcuteAllPlay.
            source.pause = state;
            if (source.source.isPlaying && state) { source.source.Pause(); }
            else if (source.source.clip && !state) { source.source.Play(); }
        }
    }
    /// <summary>
    /// 设置声音
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void SetVolume(int key, int value)
    {
        // Value is a percentage clamped below at 0, so 80 becomes 0.8; a key above 1 also sets the
        // global volume that ExcuteAllPlay pushes onto every playing source above index 1.
        if (key > 1)
        { G_NORMAL_VOLUME = Mathf.Max(0.0f, value * 0.01f); }

        SourceData source = GetSource(key);
        AudioSource s = source != null ? source.source : null;
        if (s)
        {
            s.volume = Mathf.Max(0.0f, value * 0.01f);
            // A non-zero volume also unmutes and enables the source.
            if (s.volume > 0)
            {
                if (s.mute)
                {
                    s.mute = false;
                }
                if (s.enabled == false)
                {
                    s.enabled = true;
                }
            }
        }
    }
    /// <summary>
    /// 开关声音
    /// </summary>
    /// <param name="key"></param>
    /// <param name="state"></param>
    public void SetMute(int key, bool state)
    {
        SourceData source = GetSource(key);

        // A key above 1 also sets the global mute that ExcuteAllPlay applies to playing sources
        // above index 1.
        if (key > 1)
        { G_MUTE_SOUND = state; }

        AudioSource s = source != null ? source.source : null;
        if (s)
        { s.mute = state; }
    }
    /// <summary>
    /// 设置优先级
    /// </summary>
    /// <param name="key"></param>
    /// <param name="pro"></param>
    public void SetPro(int key, byte pro)
    {
        SourceData source = GetSource(key);
        AudioSource s = source != null ? source.source : null;
        if (s)
        { s.priority = pro; }
    }

    #region system

    protected override void Awake()
    {
        base.Awake();

        //预实例化声源
        for (int i = 1; i <= C_INIT_AUDIO_SOURCE_COUNT; i++)
        {
            SourceData source = GetSource(i, true);
            source.resident = true;
        }
    }

    void LateUpdate()
    {
        // With G_IS_OPEN off, all countdowns, recycling and sweeps stop.
        if (G_IS_OPEN)
        { ExcuteAllPlay(); }
    }

    public override void Reset()
    {
        base.Reset();
        _myClipDatas.Clear();
        _myCurrentPlayDatas.Clear();
        _mySoundGo.Clear();
        _mySourceDatas.Clear();
        // Also stops LateUpdate processing; the cleared tables are static, so this reset applies
        // to every instance.
        G_IS_OPEN = false;
    }

    #endregion
}
