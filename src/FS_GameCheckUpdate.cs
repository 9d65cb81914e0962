/*
 * Game state that shows the version-update panel and drives VersionMgr's check. On entry it
 * instantiates the panel under the UI Root, subscribes to VersionMgr's progress, state-text, size
 * and finish callbacks, wires the panel's button to the file download, and starts the check. When
 * VersionMgr reports Finish, it waits one frame, destroys the panel and sets _exitState to Init,
 * which the machine picks up on its next update. OnExit removes the subscriptions.
 */
using System.Collections;
using UnityEngine;
using System;
using PrineTia;

[InjectFlag(key = typeof(FSMState), name = GameFSMState.CheckUpdate)]
class FS_GameCheckUpdate : FSMState
{
    public override Enum stateName
    {
        get { return GameFSMState.CheckUpdate; }
    }

    VersionUpdateView versionUpdateView;

    protected override void OnEnter()
    {
        base.OnEnter();

        GameObject prefab = Resources.Load("ExcludeResouces/Prefabs/panel_ui_versionLoading") as GameObject;

        var uiRoot = GameObject.Find("UI Root");

        versionUpdateView = UnityEngine.Object.Instantiate<GameObject>(prefab).GetComponent<VersionUpdateView>();

        C2S.SetParent(versionUpdateView.transform, uiRoot.transform, true, false);

        versionUpdateView.transform.parent = uiRoot.transform;

        // VersionMgr is one shared instance, so these handlers stay attached until OnExit removes
        // them.
        VersionMgr.Instance.UpdateDownFileBack              += new CAction<int, int>(UpdateDownFileBack);
        VersionMgr.Instance.UpdateVersionFinishBack         += new CAction(UpdateVersionFinishBack);
        VersionMgr.Instance.UpdateVersionStateBack          += new CAction<string>(UpdateVersionStateBack);
        VersionMgr.Instance.SetFileSize                     += new CAction<string>(SetFileSize);
    
        // The panel's OK button, which SetFileSize reveals, is what starts the file downloads.
        versionUpdateView.clickBack                         += VersionMgr.Instance.OnDownloadUpdateFile;

        VersionMgr.Instance.StartCheckVersion();
    }

    void UpdateDownFileBack(int currIndex, int totalLen)
    {
        if (versionUpdateView != null)
        {
            // Shows a 1-based counter, such as 2/5 when the second of five files is requested.
            versionUpdateView.progress.text = string.Format("{0}/{1}", currIndex, totalLen);
        }
    }

    void UpdateVersionFinishBack()
    {
        MonoInstance<GameRoot>.Inst.StartCoroutine(GameCheckUpdateEnd());
    }

    void UpdateVersionStateBack(string state)
    {
        if (versionUpdateView != null)
        {
            versionUpdateView.state.text = state;
        }
    }

    void SetFileSize(string fileSize)
    {
        versionUpdateView.SetFileSize(fileSize);
    }

    private IEnumerator GameCheckUpdateEnd()
    {
        // Waiting a frame keeps the panel from being destroyed inside the VersionMgr setter that
        // raised Finish.
        yield return null;

        _exitState = GameFSMState.Init;

        ReleaseVersionUpdateView();
    }

    void ReleaseVersionUpdateView()
    {
        UnityEngine.Object.DestroyObject(versionUpdateView.gameObject);

        versionUpdateView = null;
    }

    protected override bool OnExit()
    {
        // OnEnter subscribes again.
        VersionMgr.Instance.UpdateDownFileBack              -= new CAction<int, int>(UpdateDownFileBack);
        VersionMgr.Instance.UpdateVersionFinishBack         -= new CAction(UpdateVersionFinishBack);
        VersionMgr.Instance.UpdateVersionStateBack          -= new CAction<string>(UpdateVersionStateBack);
        VersionMgr.Instance.SetFileSize                     -= new CAction<string>(SetFileSize);

        return base.OnExit();
    }
}
