/*
 * A state machine that is itself an FSMState, so one machine can serve as a state of another.
 * States are registered under their stateName. Entering the machine enters the state given to
 * SetFirst, and each update forwards to the current state's FSMUpdate, switching whenever that
 * returns a non-null name. A switch calls PreEnter on the target and Exit on the current state,
 * and enters the target only once that exit has completed.
 */
using System;
using System.Collections.Generic;

public class FSMMachine : FSMState
{
    public FSMState curState { get; protected set; }
    public FSMState lastState { get; protected set; }

    public bool isStarted { get; protected set; }

    private System.Enum _firstState = null;

    private Dictionary<System.Enum, FSMState> _states = new Dictionary<System.Enum, FSMState>();

    protected System.Enum _cacheNextState = null;

    public FSMMachine(){}

    public void AddState(FSMState state)
    {
        if (state != null)
        {
            if (!_states.ContainsKey(state.stateName))
            {
                _states.Add(state.stateName, state);
            }
            else
            {
                log.Error("当前状态机已存在状态id为【{0}】的状态", state.stateName);
            }
        }
    }

    public void SetFirst(System.Enum state)
    {
        _firstState = state; 
    }

    public void RemoveState(FSMState state)
    {
        if (state != null && _states.ContainsKey(state.stateName))
        {
            _states.Remove(state.stateName);
        }
    }

    public void RemoveState(System.Enum state)
    {
        if (state != null && _states.ContainsKey(state))
        {
            _states.Remove(state);
        }
    }

    public FSMState GetState(System.Enum state)
    {
        if (state != null && _states.ContainsKey(state))
            return _states[state];
        else
            return null;
    }

    protected override void OnEnter()
    {
        base.OnEnter();

        isStarted = true;

        _Switch();
    }

    protected override System.Enum OnUpdate()
    {
        if (curState != null)
        {
            var result = curState.FSMUpdate();
            if (result != null)
            {
                Switch(result);
            }
        }
        
        // Only child results drive transitions; the machine never asks its own parent to switch.
        return null;
    }

    protected override bool OnExit()
    {
        if (curState != null)
        {
            curState.Exit();            
        }
        
        curState = null;
        
        lastState = null;

        _cacheNextState = null;
        
        isStarted = false;

        return true;
    }

    protected virtual void Switch(System.Enum state)
    {
        if (state != null)
        {
            // A switch to the state already running is ignored, so a state may keep returning its
            // own name without being re-entered.
            if (curState == null || !state.Equals(curState.stateName))
            {

                var nextState = GetState(state);

                if (nextState != null)
                {
                    // Stored so that _Switch, which may run later from the exit callback, knows
                    // its target.
                    _cacheNextState = state;

                    nextState.PreEnter();

                    // When Exit returns false, the current state has not finished leaving. _Switch
                    // is handed over as its end callback, and the target is entered only when that
                    // callback is invoked.
                    if (curState != null && 
                        !curState.Exit(_Switch))
                        return;

                    _Switch();
                }
            }
        }
    }

    private void _Switch()
    {
        // With no target pending, as on the machine's own OnEnter, the state given to SetFirst is
        // entered.
        _cacheNextState = _cacheNextState == null ? _firstState : _cacheNextState;

        if (_cacheNextState != null)
        {
            var state = GetState(_cacheNextState);


            log.Error("-=====>" + _cacheNextState);

            state.Enter(this);

            // curState is replaced only after Enter returns, so during the new state's OnEnter
            // curState still refers to the previous state.
            curState = state;
        }

        _cacheNextState = null;
    }
}
