/*
 * Exit state with no logic of its own; its behaviour comes from the flow/fs_gameexit script
 * through the base hooks.
 */
using System;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Exit)]
class FS_GameExit : FSMState
{
    public FS_GameExit()
    {
        scriptPath = "flow/fs_gameexit";
    }
    public override Enum stateName
    {
        get { return GameFSMState.Exit; }
    }


    protected override void OnEnter()
    {
        base.OnEnter();
    }
}
