/*
 * Login state whose PreEnter, OnEnter and OnExit run the flow/fs_login script through the base
 * hooks, logging a debug line after entry.
 */
using System;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Login)]
class FS_GameLogin : FSMState
{
    public FS_GameLogin()
    {
        scriptPath = "flow/fs_login";
    }
    public override Enum stateName
    {
        get { return GameFSMState.Login; }
    }


    protected override void OnEnter()
    {
        base.OnEnter();

        log.Debug("--------ttt---------2");
    }
}
