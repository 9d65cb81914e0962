/*
 * Base for a state run by FSMMachine. Enter, FSMUpdate and Exit wrap the overridable OnEnter,
 * OnUpdate and OnExit, and the default hooks call script functions of the same names. A state asks
 * for a transition by setting _exitState, which the default OnUpdate returns to the machine.
 */
using System;

public class FSMState : Entity
{
    public FSMMachine fsm { get; protected set; }

    public virtual System.Enum stateName { get; protected set; }

    private CAction _exitEndCall = null;
    protected bool _needUpdate = true;
    protected System.Enum _exitState = null;

    public FSMState(){}

    public FSMState(System.Enum name)
    {
        stateName = name;
    }

    public void Enter(FSMMachine fsm)
    {
        _exitState = null;

        this.fsm = fsm;

        OnEnter();
    }

    public System.Enum FSMUpdate()
    {
        if (!isInit)
        {
            Init();
            return _exitState;
        }
        

        if (_needUpdate)
            return OnUpdate();

        return _exitState;
    }

    public bool Exit(CAction end = null)
    {
        _exitState = null; 

        var bOver = OnExit();
        // A false OnExit means the exit is still in progress, so the end callback is kept for
        // later.
        if (!bOver)
        {
            _exitEndCall = end;
        }

        return bOver;
    }

    public virtual void PreEnter()
    {
        if (script != null && !script.isInit)
            script.Init();

        script.CallEx("PreEnter");
    }

    protected virtual void OnEnter()
    {
        if (script != null && !script.isInit)
            script.Init();

        script.CallEx("OnEnter");
    }

    protected virtual System.Enum OnUpdate()
    {
        return _exitState;
    }

    protected virtual bool OnExit()
    {
        if (script != null && !script.isInit)
            script.Init();

        script.CallEx("OnExit");

        return true;
    }
}
