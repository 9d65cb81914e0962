/*
 * Runs callbacks on dedicated background threads, with one MyThread per id. Start only queues a
 * MyThread and returns its id; the next OnUpdate starts it and moves it into the pool, and only
 * then can Pause and ReStart reach it. Each pass waits on the thread's AutoResetEvent and then
 * calls the callback. A true result re-signals so the next pass runs at once, and a false result
 * parks the thread until ReStart sets the signal. End closes a thread, whose loop makes a final
 * call with false and deletes itself. The public entry points lock _waits because other threads
 * call them.
 */
using System.Collections.Generic;
using System.Threading;
using System;
using System.Diagnostics;

using PrineTia;

[SingletonAttribute]
/// <summary>
/// 线程管理器
/// </summary> 
[PrineTia.InjectFlag(key = typeof(IThreadSys), isSingleton = true)]
public class ThreadSys : Instance<ThreadSys>, IThreadSys
{
    /// <summary>
    /// Wraps one Thread; the callback gets (running, seconds of the previous pass, accumulated
    /// seconds) and returns whether to continue without a new signal.
    /// </summary>
    class MyThread : Instance<MyThread>
    {
        public int id { get; protected set; }
        public Thread thread { get; protected set; }
        public int interval { get; set; }
        public int delay { get; set; }
        public float runTime { get; set; }
        public bool isRun { get; protected set; }
        public bool isClose { get; protected set; }

        RAction<bool, float, float, bool> call;
        /// <summary>
        /// Each Set lets one WaitOne through, and repeated Sets before a wait still count as one.
        /// </summary>
        AutoResetEvent signal;
        long startTick;
        long handlerTick;
        long handlerEndTick;
        /// <summary>
        /// Length of the previous pass in seconds, including time spent waiting, passed to the
        /// callback.
        /// </summary>
        float fpsTime = 0f;
        bool isPause = false;


        public MyThread()
        {
            this.isRun = false;
            this.isClose = false;
            isPause = false;
            // Starts unsignalled, so no pass runs until Start.
            signal = new AutoResetEvent(false);
        }

        public MyThread(int id, int interval, int delay, int runTime, RAction<bool, float, float, bool> call)
            : this()
        {
            Init(id, interval, delay, runTime, call);
        }

        protected override void OnInit()
        {
            base.OnInit();

            object[] initArgs = _initArgs;

            // Reads id, interval, delay, runTime and callback from the init arguments, using 0 for
            // any that do not convert.
            Init(initArgs[0].To<int>(0), initArgs[1].To<int>(0), initArgs[2].To<int>(0), initArgs[3].To<int>(0), initArgs[4] as RAction<bool, float, float, bool>);
        }

        public void Init(int id, int interval, int delay, int runTime, RAction<bool, float, float, bool> call)
        {
            this.id = id;
            // An interval of 0 becomes 1 ms, so even a busy thread sleeps about 1 ms per pass.
            this.interval = interval == 0 ? 1 : interval;
            this.delay = delay > 0 ? delay : 0;
            // A positive runTime is a budget in seconds, a negative one a count of passes, and 0
            // means unlimited: -3 closes after three passes, 2 after about two seconds of passes.
            this.runTime = runTime;
            this.call = call;
        }

        public void Start()
        {
            // Starting a running thread wakes it by setting the signal: once more if it is still in
            // a pass, since it may be about to park.
            if (!isRun)
            {
                isRun = true;
                isClose = false;

                // The OS thread is created once; Starts after a Pause only signal it.
                if (thread == null)
                {
                    thread = new Thread(new ParameterizedThreadStart(OnThreadHandler));
                    thread.Name = "MyThread_" + id;

                    startTick = DateTime.Now.Ticks;
                    thread.Start();
                }

                signal.Set();
            }
            else
            {
                signal.Set();
            }
        }

        /// <summary>
        /// Clearing isRun stops the loop from re-signalling itself, and Reset drops a pending wake,
        /// so the thread parks at WaitOne after its current pass.
        /// </summary>
        public void Pause()
        {
            if (isRun)
            {
                isRun = false;
                isPause = true;
                signal.Reset();
            }
        }

        public void Close()
        {
            if (!isClose)
            {
                isClose = true;
                isRun = false;
                // Wakes a parked thread, which then runs one more callback with true before the
                // loop sees isClose, followed by the final call with false.
                signal.Set();
            }
        }

        void OnThreadHandler(object obj)
        {
            if (delay > 0)
            {
                // The delay runs once, before the first pass.
                Thread.Sleep(delay);
            }

            System.Diagnostics.Stopwatch sWatch = new Stopwatch();
            float allTime = 0f;
            float passStart = 0f;
            float passEnd = 0f;

            sWatch.Start();
            while (!isClose)
            {
                passStart = sWatch.ElapsedMilliseconds;
                if(passStart <= 0)
                {
                    passStart = 1;
                }
                // passStart is taken before this wait, so the measured pass includes time spent
                // parked.
                signal.WaitOne();

                allTime += fpsTime;
                if (Call(true, fpsTime, allTime))
                {
                    isPause = false;
                    if (isRun)
                    {
                        signal.Set();
                    }
                }
                else
                {
                    isPause = true;
                }

                passEnd = sWatch.ElapsedMilliseconds;
                // Milliseconds here, used for the sleep.
                fpsTime = (passEnd - passStart);

                //sleep处理后台线程运行
                float interval_time = interval - fpsTime;
                // Sleeps the rest of the interval: with interval 10 and a 3 ms pass it sleeps 7
                // ms, and a pass longer than the interval does not sleep.
                if (interval_time > 0)
                    Thread.Sleep((int)(interval_time));

                if (runTime != 0)
                {
                    if (runTime > 0)
                    {
                        // The whole pass counts, the sleep included.
                        runTime -= (sWatch.ElapsedMilliseconds - passStart) * 0.001f;
                        if (runTime <= 0)
                        {
                            Close();
                        }
                    }
                    else
                    {
                        // A negative runTime counts passes up towards 0.
                        runTime += 1;
                        if (runTime >= 0)
                        {
                            Close();
                        }
                    }
                }

                passEnd = sWatch.ElapsedMilliseconds;
                // Recomputed in seconds, covering wait, callback and sleep, for the next callback
                // and for allTime.
                fpsTime = (passEnd - passStart) * 0.001f;
            }

            Call(false, fpsTime, allTime);
            // Deleting itself is what lets OnUpdate drop a thread that closed on its own.
            Delete();
        }

        /// <summary>
        /// A callback that throws is logged and treated as true, so the thread keeps running; a
        /// missing callback also counts as true.
        /// </summary>
        bool Call(bool state, float fpstime, float alltime)
        {
            if (call != null)
            {
                try
                {
                    return call(state, fpstime, alltime);
                }
                catch (Exception ex)
                {
                    Entity.log.Exception(ex);
                }
            }
            return true;
        }

        public override void Reset()
        {
            base.Reset();
            // Drops the references and closes the wait handle; it does not stop the thread.
            thread = null;
            if (signal != null)
            {
                signal.Close();
            }
            signal = null;
            call = null;
        }
    }

    /// <summary>
    /// 最大运行线程数
    /// </summary>
    static readonly int G_MAX_THREAD_COUNT = 20;

    /// <summary>
    /// 线程索引号
    /// </summary>
    int _index = 1;

    /// <summary>
    /// 线程池
    /// </summary>
    private readonly Dictionary<int, MyThread> _threadPools = new Dictionary<int, MyThread>();
    /// <summary>
    /// 等待创建的线程
    /// </summary>
    private readonly List<MyThread> _waits = new List<MyThread>();
    /// <summary>
    /// 缓存线程列表
    /// </summary>
    private readonly List<MyThread> _tempDic = new List<MyThread>();
    /// <summary>
    /// 缓存移除Id列表
    /// </summary>
    private readonly List<int> _removeKeys = new List<int>();

    protected ThreadSys()
    {
    }

    /// <summary>
    /// 派生
    /// </summary>
    /// <param name="interval"></param>
    /// <param name="call"></param>
    /// <param name="delay"></param>
    /// <param name="runTime"></param>
    /// <returns></returns>
    public int Start(int interval, RAction<bool, float, float, bool> call, int delay = 0, int runTime = 0)
    {
        // Threads other than the main loop call these too (the session's socket thread).
        lock (_waits)
        if (call != null)
        {
            // The cap counts only pooled threads, not queued ones.
            if (_threadPools.Count < G_MAX_THREAD_COUNT)
            {
                // Ids come from a counter that only grows until Reset, so they are not reused; -1
                // is returned for a null callback or at the cap.
                int index = GetUnUseIndex();

                MyThread thread = new MyThread();
                thread.Init(index, interval, delay, runTime, call);

                // The thread starts on the next OnUpdate, so a ReStart before then finds nothing;
                // that start signals once by itself.
                _waits.Add(thread);

                return index;
            }
            Entity.log.Warn("线程上限");
        }
        else
        {
            Entity.log.Warn("线程回调函数不能为空");
        }

        return -1;
    }

    /// <summary>
    /// 关闭线程
    /// </summary>
    /// <param name="index"></param>
    public void End(int index)
    {
        lock (_waits)
        if (index > 0)
        {
            // A pooled thread leaves the pool at once and is closed; its own loop makes the final
            // call and deletes it.
            if (_threadPools != null && _threadPools.Count > 0 && _threadPools.ContainsKey(index))
            {
                MyThread th = _threadPools[index];
                _threadPools.Remove(index);

                if (th != null)
                {
                    th.Close();
                }
            }
            else if (_waits.Count > 0)
            {
                // A queued thread is closed and deleted before it ever runs; OnUpdate then skips
                // it because it is closed.
                foreach (MyThread th in _waits)
                {
                    if (th.id == index)
                    {
                        th.Close();
                        th.Delete();
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 暂停线程
    /// </summary>
    /// <param name="index"></param>
    public void Pause(int index)
    {
        lock (_waits)
        if (index > 0)
        {
            // Only pooled threads can be paused or restarted.
            if (_threadPools != null && _threadPools.Count > 0 && _threadPools.ContainsKey(index))
            {
                MyThread th = _threadPools[index];
                if (th != null)
                {
                    th.Pause();
                }
            }
        }
    }

    /// <summary>
    /// 重启线程
    /// </summary>
    /// <param name="index"></param>
    public void ReStart(int index)
    {
        lock (_waits)
        if (index > 0)
        {
            if (_threadPools != null && _threadPools.ContainsKey(index))
            {
                MyThread th = _threadPools[index];
                if (th != null)
                {
                    th.Start();
                }
            }
        }
    }

    protected override void OnUpdate(float deltaTime)
    {
        if (isDeleted) return;

        _removeKeys.Clear();
        _tempDic.Clear();
        lock (_waits)
        if (_threadPools.Count > 0)
        {
            foreach (KeyValuePair<int, MyThread> item in _threadPools)
            {
                // Closed threads are removed once their own loop has made its final call and
                // deleted them, so the final call is not lost.
                if (item.Value.isClose && item.Value.isDeleted)
                {
                    _removeKeys.Add(item.Key);
                }
            }

            if (_removeKeys.Count > 0)
            {
                for (int i = 0, max = _removeKeys.Count; i < max; i++)
                {
                    _threadPools[_removeKeys[i]].Delete();
                    _threadPools.Remove(_removeKeys[i]);
                }
            }
        }

        _tempDic.Clear();
        _removeKeys.Clear();

        lock (_waits)
        if (_waits.Count > 0)
        {
            for (int i = 0, max = _waits.Count; i < max; i++)
            {
                MyThread th = _waits[i];
                if (th != null && !th.isClose)
                {
                    th.Start();
                    // Ids are unique, so Add does not collide.
                    _threadPools.Add(th.id, th);
                }
            }
            _waits.Clear();
        }
    }

    public int GetUnUseIndex()
    {
        return _index++;
    }

    public override void Reset()
    {
        base.Reset();

        // Closes and deletes every pooled thread; ids then restart at 1.
        foreach (KeyValuePair<int, MyThread> item in _threadPools)
        {
            if (item.Value != null)
            {
                item.Value.Close();
                item.Value.Delete();
            }
        }

        _threadPools.Clear();
        _removeKeys.Clear();
        _tempDic.Clear();
        _index = 1;
    }
}
