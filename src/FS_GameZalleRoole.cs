/*
 * State registered under GameFSMState.Create, whose behaviour comes from the flow/fs_zalleroole
 * script through the base hooks.
 */
using System;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Create)]
class FS_GameZalleRoole : FSMState
{
    public FS_GameZalleRoole()
    {
        scriptPath = "flow/fs_zalleroole";            
    }
    public override Enum stateName
    {
        get { return GameFSMState.Create; }
    }


    protected override void OnEnter()
    {
        base.OnEnter();
    }
        
}
