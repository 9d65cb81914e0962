/*
 * Shows a series of splash images and then, if configured, a full-screen movie, before handing the
 * state machine on to CheckUpdate. OnEnter starts config loading. Its callback splits the
 * '|'-separated "splash" setting and loads each named file from the Splash folder under streaming
 * assets in a coroutine, then hands the loaded textures to StartSplash. PlayNextSplash fades each
 * image in, OnUpdate's countdown ends its display, and a fade-out chains to the next image. PlayCG
 * is the only place that sets the exit state here, reached when there is no splash object or
 * setting, no texture loads, or the last image's countdown ends.
 */
using UnityEngine;
using System.Collections;
using System;

using DG.Tweening;

using System.Collections.Generic;

using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Splash)]
class FS_GameSplash : FSMState
{
    /// <summary>
    /// Seconds each image's countdown runs, counted from the start of its fade-in; with the
    /// 1-second fades an image stays fully visible for about 1 second.
    /// </summary>
    const int C_DelayCloseSplash = 2;

    public override Enum stateName
    {
        get
        {
            return GameFSMState.Splash;
        }
    }

    GameObject _splashGo;
    GameObject _mask;
    UITexture _spTex;
    /// <summary>
    /// Negative means idle. OnUpdate only ticks it while it is 0 or more, so once it drops below
    /// zero it stays idle until PlayNextSplash sets it again.
    /// </summary>
    float _delayCloseSplash = -1;

    string[] splashs;

    List<Texture2D> textures = new List<Texture2D>();

    int length;

    int index;

    protected override void OnEnter()
    {
        base.OnEnter();

        // Cleared on entry; PlayCG is what later sets it to CheckUpdate.
        _exitState = null;

        _splashGo = GameObject.Find("SplashGO");
        _mask = GameObject.Find("mask");

        ResourceMgr.Instance.Init();
        Config.Init(OnLoadEnd);
    }

    void OnLoadEnd()
    {
        if (_splashGo != null)
        {
            string st = Config.GetStr("splash");
            if (!string.IsNullOrEmpty(st))
            {
                splashs = st.Split('|');
                _spTex = _splashGo.GetComponent<UITexture>();
                Config.Inst.StartCoroutine(LoadTex());
                // Returning here skips PlayCG; the splash sequence reaches it later.
                return;
            }
        }

        PlayCG();
    }

    IEnumerator LoadTex()
    {
        yield return 1;

        length = splashs.Length;
        for(int i = 0; i < length; ++i)
        {
            string fileName = splashs[i];
            // Empty entries, such as those from a trailing or doubled '|', are skipped.
            if (string.IsNullOrEmpty(fileName))
                continue;

            string path = Application.streamingAssetsPath + "/Splash/" + fileName;
            WWW www = new WWW(path);
            yield return www;

            // A failed request is logged and adds no texture, so the sequence shows only the files
            // that loaded.
            if (www.isDone)
            {
                if (string.IsNullOrEmpty(www.error))
                {
                    Texture2D tex = www.texture;
                    if (tex != null)
                    {
                        textures.Add(tex);
                    }
                }
                else
                {
                    Entity.log.Error(www.error);
                }

                www.Dispose();
                www = null;
            }
        }

        StartSplash();
    }

    void StartSplash()
    {
        index = 0;
        length = textures.Count;

        if (length == 0)
        {
            PlayCG();
            return;
        }

        PlayNextSplash();
    }

    void PlayNextSplash()
    {
        // index is incremented after an image is shown, so while the last image is up index equals
        // length, and OnUpdate then runs PlayCG instead of a fade-out.
        if(index < length)
        {
            _delayCloseSplash = C_DelayCloseSplash;
            _spTex.mainTexture = textures[index];
            ++index;
            TweenerAlpha(0, 1, 1, delegate (float a)
            {
                _spTex.alpha = a;
            }, null);
        }
    }

    void PlayCG()
    {
        if (_mask != null)
        {
            GameObject.Destroy(_mask);
        }
        _mask = null;

        string cg = Config.GetStr("cg");

        if(!string.IsNullOrEmpty(cg))
            Handheld.PlayFullScreenMovie(cg, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);

        _exitState = GameFSMState.CheckUpdate;
    }

    void TweenerAlpha(float from, float to, float duration, CAction<float> change, CAction end)
    {
        var tw = DOTween.To(delegate (float param)
        {
            if (change != null)
                change(param);
        }, from, to, duration);

        tw.SetEase(Ease.Linear);
        tw.OnComplete(delegate ()
        {
            if (end != null)
                end();
        });
    }

    IEnumerator InitOther()
    {
        yield return 1;
    }

    protected override Enum OnUpdate()
    {
        if(_delayCloseSplash >= 0)
        {
            _delayCloseSplash -= Time.deltaTime;
            if (_delayCloseSplash <= 0)
            {
                // Example with two images: the first fades in over 0–1 s, its countdown ends at 2
                // s and it fades out over 2–3 s. The second fades in over 3–4 s, and PlayCG runs
                // at 5 s with no fade-out.
                if (index >= length)
                {
                    PlayCG();
                }else
                {
                    TweenerAlpha(1, 0, 1, delegate (float a)
                    {
                        _spTex.alpha = a;
                    }, PlayNextSplash);
                }
            }
        }
        return base.OnUpdate();
    }

    protected override bool OnExit()
    {
        if (_splashGo != null)
        {
            _splashGo.SetActive(false);
        }

        if(textures.Count > 0)
        {
            foreach(var tex in textures)
            {
                if(tex != null)
                {
                    // Made at run time from the web request, not loaded as an asset.
                    GameObject.Destroy(tex);
                }
            }
            textures.Clear();
        }

        return base.OnExit();
    }
}
