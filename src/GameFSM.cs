/*
 * Top-level game state machine that registers seven game states and starts at Splash. Any code can
 * switch states by raising E_GAME_FS_CHANGE with the target state as the first data element.
 */
using PrineTia;

public class GameFSM : FSMMachine
{
    public GameFSM()
    {
        SetFirst(GameFSMState.Splash);
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Splash));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.CheckUpdate));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Init));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Login));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Create));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Gameing));
        AddState(CLR.__Creator__.Create<FSMState>(GameFSMState.Exit));

        enableUpdate = true;

        Init();

        Global.__EventSys__.On(EventID.E_GAME_FS_CHANGE, delegate (IEventArgs e)
        {
            if (e.id == EventID.E_GAME_FS_CHANGE && e.data != null)
            {
                var args = e.data as object[];
                if (args != null && args.Length > 0)
                {
                    // Data that is not a non-empty object[] is ignored; GameFSMState.None is given
                    // to Extends.To as the fallback value.
                    Switch(Extends.To(args[0], GameFSMState.None));
                }
            }

        });
    }

    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

        // FSMUpdate runs after the base update on every tick.
        FSMUpdate();
    }

    protected override System.Enum OnUpdate()
    {
        return base.OnUpdate();
    }
}
