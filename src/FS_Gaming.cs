/*
 * Game-playing state tied to the "flow/fs_gaming" script path; on entry it calls
 * C2S.RefreshFontTexture before the base entry logic.
 */
using System;
using UnityEngine;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.Gameing)]
class FS_Gaming : FSMState
{
    public FS_Gaming()
    {
        scriptPath = "flow/fs_gaming";
    }

    public override Enum stateName
    {
        get
        {
            return GameFSMState.Gameing;
        }
    }

    protected override void OnEnter()
    {
        C2S.RefreshFontTexture(null);

        base.OnEnter();
    }
}
