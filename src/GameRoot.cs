/*
 * Scene root singleton that starts and stops the game. The constructor disables the base update
 * flag and sets the log level. Awake maps the inspector toggles onto Global flags, adds an
 * AudioListener and LySDK, and caps the frame rate. Start enters a new GameFSM. Each frame Update
 * drives CLR.__Loop__ when one is set, and quitting shuts down the config, script, session, event,
 * timer and thread systems.
 */
using UnityEngine;

[Singleton]
public class GameRoot : MonoInstance<GameRoot>
{
    public bool showMsgBody = false;
    [SerializeField] private bool isRes = true;
    [SerializeField] private bool isLuaRes = true;
    [Tooltip("是否开启引导")] public bool isGuide = true;

    protected GameRoot()
    {
        enableUpdate = false;
        Log.logger.enableLogType = MyLogType.Info;
    }


    protected override void Awake()
    {
        base.Awake();
        // Inverted mapping: ticking isRes in the inspector makes IsLocalRes false.
        Global.IsLocalRes = !isRes;
        Global.IsLocalLua = !isLuaRes;
        NGUITools.AddMissingComponent<AudioListener>(gameObject);
        gameObject.AddComponent<LySDK>();
        Application.targetFrameRate = 45;
    }

    protected override void Start()
    {
        base.Start();
        var gameFsm = new GameFSM();
        // The state machine is passed to its own Enter as the argument.
        gameFsm.Enter(gameFsm);
    }

    private void Update()
    {
        if (CLR.__Loop__ != null)
        {
            CLR.__Loop__.OnUpdate();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        print(gameObject.name);
        print("game root des");
    }

    /// <summary>
    /// Teardown runs in a fixed order: config first, then scripts, session, events, and last the
    /// timer and thread systems.
    /// </summary>
    private void OnApplicationQuit()
    {
        Config.Inst.Delete();
        Global.__ScriptSys__.Exit();
        Global.__SessionSys__.Close();
        Global.__EventSys__.Clear();
        ((IRelease) Global.__TimerSys__).Delete();
        ((IRelease) Global.__ThreadSys__).Delete();
        
    }
}
