/*
 * Timer service ticked from a thread-system loop. Each Timer counts down an optional delay and
 * then fires its callback every interval, either without end, for a number of firings or for a
 * length of time. Callers keep the long index returned by Register and use it to pause, restart,
 * unregister, or attach and detach callbacks. A timer that ends is removed in the same tick, and
 * its callbacks are queued through ActionSys.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PrineTia;

public interface ITimerSys : IEntity
{
}

[Singleton]
[InjectFlag(isSingleton = true, key = typeof(ITimerSys))]
public class TimerSys : Instance<TimerSys>, ITimerSys
{
    protected TimerSys() { }
    protected override void OnInit()
    {
        base.OnInit();

        // Drives _OnUpdate through OnThreadUpdate; the returned handle is kept so Reset can stop
        // that loop.
        _thIndex = Global.__ThreadSys__.Start(10, OnThreadUpdate);

        // Four shared endless timers with no callback and a one-second start delay; other code
        // attaches to them with Timing.
        Global.G_TIMER_INDEX_1 = Register(null, 1.0f, 1.0f);
        Global.G_TIMER_INDEX_30 = Register(null, 30.0f, 1.0f);
        Global.G_TIMER_INDEX_600 = Register(null, 600.0f, 1.0f);
        Global.G_TIMER_INDEX_3600 = Register(null, 3600.0f, 1.0f);
    }

    private int _thIndex = 0;

    private Dictionary<long,Timer> _timers = new Dictionary<long,Timer>();

    private List<Timer> _temps = new List<Timer>();
    private List<long> _removes = new List<long>();

    public void DelayCall(CAction<bool, float, float> call, float delay)
    {
        // A zero interval with continues of -1 makes a one-shot. Once the delay runs out, the next
        // tick fires once with isEnd true and the timer is removed.
        Register(call, 0.0f, delay, -1);
    }

    public long Register(CAction<bool, float, float> call, float interval, float delay = 0, float continues = 0, bool remove = true)
    {
        var index = CLR.__Index__;
        
        Timer timer = new Timer();
        timer.Init(index, call, interval, delay, continues, remove);
        
        // The timer thread walks the timers while the main loop registers them.
        lock (_timers) _timers[index] = timer;

        return index;
    }

    public bool UnRegister(long index)
    {
        lock (_timers)
        if (_timers.ContainsKey(index))
        {
            // Marks the timer as unregistered. The next tick calls it once more with isEnd true
            // and then drops it.
            _timers[index].index = -1;
            return true;
        }
        return false;
    }

    public bool Pause(long index)
    {
        lock (_timers)
        if (_timers.ContainsKey(index))
        {
            // With index 0, Run returns false without advancing, so the timer stays registered but
            // frozen.
            _timers[index].index = 0;
            return true;
        }
        return false;
    }

    public bool Restart(long index, bool reset = false)
    {
        lock (_timers)
        if (_timers.ContainsKey(index))
        {
            // Restoring the index resumes a paused or unregistered timer, provided the tick has
            // not already removed it.
            _timers[index].index = index;

            // reset rewinds the interval and the remaining length and clears isEnd, but leaves
            // delay and continues as they are.
            if (reset)
                _timers[index].ReStart();

            return true;
        }
        return false;
    }

    public bool Timing(long index, CAction<bool,float,float> call)
    {
        lock (_timers)
        if (call != null && _timers.ContainsKey(index))
        {
            _timers[index].call += call;
            return true;
        }
        return false;
    }

    public bool UnTiming(long index, CAction<bool, float, float> call)
    {
        lock (_timers)
        if (call != null && _timers.ContainsKey(index))
        {
            _timers[index].call -= call;
            return true;
        }
        return false;
    }


    public void ClearTiming(long index)
    {
        lock (_timers)
        if (index == 0)
        {
            if (_timers != null && _timers.Count > 0)
            {
                foreach(var time in _timers)
                {
                    if (time.Value != null)
                        time.Value.call = null;
                }
            }
        }
        else
        {
            if (_timers.ContainsKey(index))
                _timers[index].call = null;
        }
    }


    protected override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
    }

    protected bool OnThreadUpdate(bool state, float deltaTime, float all)
    {
        _OnUpdate(deltaTime);
        return true;
    }

    private void _OnUpdate(float deltaTime)
    {
        if (isInit)
        {
            lock (_timers)
            if (_timers.Count > 0)
            {

                _removes.Clear();

                // Ended timers are collected first and removed after the loop, because removing
                // from a Dictionary while enumerating it throws.
                foreach(var time in _timers)
                {
                    if (time.Value.isEnd || time.Value.Run(deltaTime))
                    {
                        // Reset drops the callback reference before the timer leaves the table.
                        time.Value.Reset();
                        _removes.Add(time.Key);
                    }
                }

                if (_removes.Count > 0)
                {

                    for (int i = 0; i < _removes.Count; i++)
                    {
                        _timers.Remove(_removes[i]);
                    }
                }

                _removes.Clear();
            }
        }
    }

    public override void Reset()
    {
        base.Reset();

        lock (_timers) _timers.Clear();

        Global.__ThreadSys__.End(_thIndex);
        _thIndex = 0;
    }

    /// <summary>
    /// Per-timer state. index doubles as the run flag: a positive value runs, 0 is paused, and a
    /// negative value ends the timer.
    /// </summary>
    private class Timer
    {
        public long index;
        public CAction<bool, float, float> call;
        public float interval;
        public float delay;
        public float length;

        public bool isEnd { get; protected set; }
        public float continues { get; protected set; }
        public bool endremove;

        public void Init(long index, CAction<bool, float, float> call, float interval, float delay = 0, float continues = 0, bool remove = true)
        {
            this.index = index;
            this.call = call;
            this.interval = _inv = interval;
            this.delay = delay;

            _runByTimes = continues > 0;

            // A continues of 0 stores -2, which never ends. A positive value is a duration in
            // seconds. A negative value is a count of firings, taken as its absolute value.
            this.length = _length = continues == 0 ? -2f : Math.Abs(continues);

            this.endremove = remove;
        }

        public void ReStart()
        {
            _inv = interval;
            _length = length;

            isEnd = false;
        }

        float _inv;
        float _length;
        bool _runByTimes = false;
        /// <summary>
        /// Returns true once the timer has ended; the caller then resets and removes it.
        /// </summary>
        public bool Run(float time)
        {
            if (isEnd == false)
            {
                if (index == 0)
                {
                    return false;
                }
                else
                {
                    if (index > 0)
                    {
                        // The delay keeps counting while it is 0 or above, so even a delay of 0
                        // holds off the first firing for one tick.
                        if (delay >= 0)
                        {
                            delay -= time;
                        }
                        else
                        {
                            // continues accumulates the time since the delay ended and is passed
                            // to the callback as its third argument.
                            continues += time;

                            // With an interval of 1 and ticks of 0.25, four ticks take _inv from 1
                            // to 0 and the fifth fires and reloads it, so firings come 1.25 apart.
                            if (_inv <= 0)
                            {
                                _inv = interval;

                                // -2 marks an endless timer, which skips the countdown.
                                if (_length > -1)
                                {
                                    // A firing comes one tick after the interval has run down, so about
                                    // interval + time has passed since the last one.
                                    if (_runByTimes)
                                        _length -= interval + time;
                                    else
                                        _length--;

                                    isEnd = _length <= 0;
                                }
                                isEnd = index < 0 || isEnd;

                                if (call != null)
                                {
                                    try
                                    {
                                        // The current delegate is captured, so Timing or UnTiming
                                        // calls made after queueing do not change this invocation.
                                        var c = call;
                                        Global.__ActionSys__.Excute(
                                            () =>{
                                            	c(isEnd, interval, continues);
                                            }
                                            );
                                    }
                                    catch (Exception e)
                                    {
                                        log.Exception(e);
                                    }
                                }
                            }
                            else
                            {
                                _inv -= time;
                            }
                        }
                    }
                    else
                    {
                        // An unregistered timer ends here and calls its callback a last time with
                        // isEnd true, the tick length and 0.
                        isEnd = true;

                        if (call != null)
                        {
                            var c = call;
                            Global.__ActionSys__.Excute(() => { c(isEnd, time, 0); });
                        }
                    }
                }
            }


            return isEnd;
        }

        public void Reset()
        {
            call = null;
        }
    }
}
