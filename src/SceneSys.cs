/*
 * Changes Unity scenes one request at a time, optionally through an intermediate "loading" scene
 * with a progress bar. ChangeScene only records the request, and the next OnUpdate after
 * initialisation opens window 1000 and starts the _ChageScene coroutine. With loading, the target
 * loads asynchronously with activation held back. Meanwhile UpdataProgress, repeated every 0.05 s,
 * raises a smoothed E_PROGRESS_VALUE and releases activation once the bar reaches 100.
 * LoadComplete then opens the requested window, calls the callback with true, closes window 1000
 * and clears the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using PrineTia;

public struct SceneInfo
{
    public string name;
    public CAction<bool> loadEnd;
    public int wid;
    public object[] wargs;
    public bool needloading;

    /// <summary>
    /// Puts needloading back to true, the same default ChangeScene sets.
    /// </summary>
    internal void Reset()
    {
        this.name = null;
        this.loadEnd = null;
        this.wid = 0;
        this.wargs = null;
        this.needloading = true;
    }
}

[Singleton]
public class SceneSys : MonoInstance<SceneSys>
{
    /// <summary>
    /// Stays true from ChangeScene until LoadComplete, or a load that cannot start, resets the
    /// pending info.
    /// </summary>
    public bool isChanging
    {
        get { return !string.IsNullOrEmpty(_waitLoadScene.name);}
    }

    private SceneInfo _curScene;
    private SceneInfo _waitLoadScene;
    /// <summary>
    /// Set by ChangeScene and consumed by OnUpdate, so a change requested before isInit is true
    /// waits until it is.
    /// </summary>
    private bool _changewaiting = false;
    private readonly List<string> _loadedScenes = new List<string>();

    private AsyncOperation _asyn;

    private string _tips;

    private LoadSceneState _state;


    private float _toProgress;
    private float _crtProgress;
    private float _progress;

    public SceneSys() : base()
    {
        scriptPath = "scene/SceneSys";
    }

    public void ChangeScene(string sceneName, CAction<bool> call = null, int wid = 0, params object[] wargs)
    {
        if (string.IsNullOrEmpty(sceneName))
            return;

        // A request made while another is pending is dropped, not queued, and its callback is
        // never called.
        if (isChanging)
            return;

        _waitLoadScene.name = sceneName;
        _waitLoadScene.loadEnd = call;
        _waitLoadScene.wid = wid;
        _waitLoadScene.wargs = wargs;
        _waitLoadScene.needloading = true;
        _changewaiting = true;
    }

    public void ChangeSceneNoLoading(string sceneName, CAction<bool> call = null, int wid = 0, params object[] wargs)
    {
        if (string.IsNullOrEmpty(sceneName))
            return;

        if (isChanging)
            return;

        ChangeScene(sceneName, call, wid, wargs);
        // Must come after the ChangeScene call, which sets needloading to true; the coroutine only
        // reads it on a later update.
        _waitLoadScene.needloading = false;
    }

    private void LoadComplete()
    {
        Global.__EventSys__.Trigger(EventID.E_PROGRESS_VALUE, null, 1);

        if (_waitLoadScene.wid > 0)
        {
            Global.__EventSys__.Trigger(EventID.E_WIN_OPEN, null, _waitLoadScene.wid, _waitLoadScene.wargs);
        }

        // A throwing callback is handed to the script system, so window 1000 still closes and the
        // reset below still ends isChanging.
        try
        {
            if (_waitLoadScene.loadEnd != null)
                _waitLoadScene.loadEnd(true);
        }
        catch(Exception e)
        {
            Global.__ScriptSys__.ThrowException(e);
        }

        Global.__EventSys__.Trigger(EventID.E_WIN_CLOSE, null, 1000);
        _waitLoadScene.Reset();
        _asyn = null;
    }

    private void _ChangeScene()
    {
        Global.__EventSys__.Trigger(EventID.E_WIN_OPEN, null, 1000, null);
        _toProgress = _crtProgress = _progress = 0;
        StartCoroutine(_ChageScene());
    }

    IEnumerator _ChageScene()
    {
        // 加载空进行卸载
        if (_waitLoadScene.needloading)
        {
            yield return new WaitForEndOfFrame();
            SceneManager.LoadScene("loading", LoadSceneMode.Single);
            yield return new WaitForEndOfFrame();
        }

        // load new scene
        if (_waitLoadScene.needloading)
        {
            // 设置显示进度
            InvokeRepeating("UpdataProgress", 0.05f, 0.05f);
            try
            {
                _asyn = SceneManager.LoadSceneAsync(_waitLoadScene.name, LoadSceneMode.Single);
                // Unity's async load stops at progress 0.9 while activation is disallowed;
                // UpdataProgress turns activation on once the bar reaches 100.
                _asyn.allowSceneActivation = false;
                Application.backgroundLoadingPriority = ThreadPriority.Low;
            }
            catch (Exception e)
            {
                _tips = e.Message;
                // The load could not start (e.g. an unknown scene): the change ends here as failed,
                // so window 1000 closes and later changes are taken.
                CancelInvoke("UpdataProgress");
                CAction<bool> loadEnd = _waitLoadScene.loadEnd;
                Global.__EventSys__.Trigger(EventID.E_WIN_CLOSE, null, 1000);
                _waitLoadScene.Reset();
                if (loadEnd != null)
                    loadEnd(false);
            }
            // 等场景加载完成
            yield return _asyn;
        }
        else
        {
            SceneManager.LoadScene(_waitLoadScene.name, LoadSceneMode.Single);
            // Without the loading step there is no progress bar; LoadComplete runs right after the
            // synchronous load.
            LoadComplete();
        }
    }

    //进度条
    void UpdataProgress()
    {
        if (!isChanging)
        {
            // With no pending change, every repeating invoke on this component is cancelled.
            CancelInvoke();
        }
        else
        {
            if (_asyn == null)
                return;

            _state = LoadSceneState.Process;
            if (!_asyn.isDone)
            {
                if (_asyn.progress < 0.9f)
                {
                    // Loading below 0.9 maps to a 0–90 target. For example, 0.42 gives 42. When
                    // real progress stalls, the target creeps up 3–5 per tick instead, up to 90.
                    int curProgress = Mathf.FloorToInt(_asyn.progress * 100);
                    if(curProgress > _toProgress)
                        _toProgress = curProgress;
                    else
                        _toProgress = Mathf.Min(_toProgress + UnityEngine.Random.Range(3f, 5f), 90);

                }
                else
                {
                    _toProgress = 100;
                }
                // The shown value climbs 2–5 per tick toward the target and never passes it. For
                // example, at 40 with a target of 42, a step of 3.5 gives 43.5, which is clamped
                // to 42 and sent as 0.42.
                if (_crtProgress < _toProgress)
                {
                    _crtProgress += UnityEngine.Random.Range(2f, 5f);
                    if (_crtProgress > _toProgress)
                    {
                        _crtProgress = _toProgress;
                    }
                    _progress = _crtProgress * 0.01f;
                }
                // load complete
                if (_crtProgress >= 100 && _asyn.progress == 0.9f)
                {
                    _progress = 1;
                    if (!_asyn.allowSceneActivation)
                    {
                        _asyn.allowSceneActivation = true;
                    }
                }
                Global.__EventSys__.Trigger(EventID.E_PROGRESS_VALUE, null, _progress);
            }
            else
            {
                CancelInvoke("UpdataProgress");
                // The script receives the scene name and LoadComplete; the callback passed to
                // CallEx schedules LoadComplete after 0.1 s. A first return value of false makes
                // LoadComplete run at once here instead.
                var rets = script.CallEx("OnSceneLoadEnd", (object[] a) =>
                {
                    Invoke("LoadComplete", 0.1f);
                    return null;
                }, _waitLoadScene.name, new CAction(LoadComplete));
                if (rets != null && rets.Length > 0 && rets[0].Equals(false))
                {
                    LoadComplete();
                }
            }
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
        if (isInit)
        {
            base.OnUpdate(deltaTime);
            if (_changewaiting)
            {
                // Cleared before starting so each request begins only one change.
                _changewaiting = false;
                _ChangeScene();
            }
        }
    }

}
