/*
 * First game state. It starts the script system, and once that reports back it sets up sound and
 * resets this state's script. It then runs the base OnEnter, initialises the core systems in a
 * fixed order, and requests the Login state.
 */
using System;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Init)]
class FS_GameInit : FSMState
{
    public FS_GameInit()
    {
		stateName = GameFSMState.Init;
		scriptPath = "flow/fs_gameinit";
    }

    protected override void OnEnter()
    {
        // base.OnEnter is not called here but in Step3, after the script system's start callback
        // has run.
        CLR.__Creator__.Create<IScriptSys>().Start(Step2);
    }

    protected void Step2()
    {
        try
        {
            log.Error("Init=====>" + 1);

            MonoInstance<SoundSys>.Inst.Init();

            SoundSys.C_LoadAudioClip = ResourceMgr.Instance.LoadAudioSync;
            SoundSys.C_ReleseAudioClip = ResourceMgr.Instance.ReleaseAudio;
        }
        catch (Exception e)
        {
            log.Exception(e);
        }

        Step3();
    }

    protected void Step3()
    {
        log.Error("Init=====>" + 3);

        script.ResetEx();


        base.OnEnter();

        CLR.__Creator__.PreCreate<IEventSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IActionSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IThreadSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<ITimerSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IHttpSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<ISessionSys>().Run<IRelease>().Init();

        CLR.__Creator__.PreCreate<ILoadSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IConfigSys>().Run<IRelease>().Init();

        MonoInstance<CImageText>.Inst.Init();
        
        EndState();
    }

    protected override Enum OnUpdate()
    {
        return base.OnUpdate();
    }

    private void EndState()
    {
        log.Error("Init=====>" + 4);

        // The base OnUpdate returns this to the machine on its next update, which switches to
        // Login.
        _exitState = GameFSMState.Login;
    }

}
