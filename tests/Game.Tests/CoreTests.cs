/*
 * Exercises the core services reached through CLR and Global: the type container, the event
 * system, entity updates, cross-thread actions, worker threads, timers and the game FSM. A second
 * class covers the reflection, keyed-list and binder helpers. The services are shared singletons,
 * so several tests call a service's IRelease.Init before using it, and the event tests use their
 * own ids. Frames are driven either by hand through CLR.__Loop__.OnUpdate, where per-frame counts
 * must be exact, or by World.RunUntil, which pumps until a condition holds or its limit runs out
 * and returns whether the condition held.
 */
using System.Collections.Generic;
using System.Threading;
using PrineTia;
using UnityEngine;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// Local types for the container tests; Bar does not implement IFoo.
    /// </summary>
    interface IFoo { }
    class Foo : IFoo { }
    class Bar { }

    static CoreTests()
    {
        var _ = World.Root;
    }

    [Fact]
    public void Container_binds_InjectFlag_types_by_key_name_and_singleton()
    {
        var c = CLR.__Creator__;
        // The global logger and loop are fixed concrete types.
        Assert.IsType<Log>(CLR.__Log__);
        Assert.IsType<Loop>(CLR.__Loop__);

        // Creating IEventSys gives the same instance as Global's and as the pre-created one, so it
        // is bound as a singleton.
        var events = c.Create<IEventSys>();
        Assert.IsType<EventSys>(events);
        Assert.Same(events, Global.__EventSys__);
        Assert.Same(events, c.PreCreate<IEventSys>().Run<IRelease>());

        // FSMState is bound by key: Login gives a new FS_GameLogin on each call, and a key with no
        // binding (None) gives null.
        var login = c.Create<FSMState>(GameFSMState.Login);
        Assert.Equal("FS_GameLogin", login.GetType().Name);
        Assert.NotSame(login, c.Create<FSMState>(GameFSMState.Login));
        Assert.Null(c.Create<FSMState>(GameFSMState.None));

        // A MonoBehaviour singleton is made the engine's way, on a GameObject of its own.
        var ddd = MonoInstance<DDD>.Inst;
        Assert.NotNull(ddd.gameObject);
        // A second read of Inst returns the same component and makes no new GameObject.
        Assert.Same(ddd, MonoInstance<DDD>.Inst);
    }

    [Fact]
    public void Container_bindings_replace_and_hold_values()
    {
        // A private TypeCreator, so these bindings do not touch the global container.
        var c = new TypeCreator();
        c.Bind<IFoo>().To<Foo>();
        // An unnamed binding without ToSingleton makes a new object on each Create.
        Assert.NotSame(c.Create<IFoo>(), c.Create<IFoo>());

        // Binding the type again under the name "one" with ToSingleton makes that name return one
        // shared object.
        c.Bind<IFoo>().Name("one").To<Foo>().ToSingleton();
        Assert.Same(c.Create<IFoo>("one"), c.Create<IFoo>("one"));

        var foo = new Foo();
        // A later binding for the same name replaces the earlier one, and ToValue hands back the
        // given object itself.
        c.Bind<IFoo>().Name("one").ToValue(foo).ToSingleton();
        Assert.Same(foo, c.Create<IFoo>("one"));

        // Assert.Throws matches the exact type, so SetValue with a value that is not an IFoo must
        // throw a plain System.Exception.
        Assert.Throws<System.Exception>(() => c.Bind<IFoo>().SetValue(new Bar()));
        // An unknown name gives null rather than throwing.
        Assert.Null(c.Create<IFoo>("missing"));
    }

    [Fact]
    public void EventSys_orders_by_priority_and_handles_once_sender_capture_and_off()
    {
        var ev = Global.__EventSys__;
        const int id = 990001;
        var calls = new List<string>();
        // Extra Trigger arguments arrive as an object array in e.data; high records the first one.
        CAction<IEventArgs> low = e => calls.Add("low");
        CAction<IEventArgs> high = e => calls.Add("high:" + ((object[])e.data)[0]);
        CAction<IEventArgs> once = e => calls.Add("once");
        // The last argument is the priority: high (12) runs before the once handler, which has no
        // given priority, and that runs before low (1).
        ev.On(id, low, null, 1);
        ev.On(id, high, null, 12);
        ev.Once(id, once);

        ev.Trigger(id, null, 5);
        // For Trigger(id, null, 5) the order is high:5, once, low; the once handler is gone on the
        // next trigger.
        Assert.Equal(new[] { "high:5", "once", "low" }, calls);
        calls.Clear();
        ev.Trigger(id, null, 6);
        Assert.Equal(new[] { "high:6", "low" }, calls);

        var sender = new object();
        CAction<IEventArgs> bySender = e => calls.Add("sender:" + (e.sender == sender));
        // A handler bound to a sender runs only for triggers from that sender, and it runs ahead
        // of the others even though high has priority 12.
        ev.On(id, bySender, sender);
        calls.Clear();
        ev.Trigger(id, sender, 7);
        Assert.Equal(new[] { "sender:True", "high:7", "low" }, calls);
        calls.Clear();
        ev.Trigger(id, null, 8);
        Assert.Equal(new[] { "high:8", "low" }, calls);

        CAction<IEventArgs> capture = e => calls.Add("capture");
        // While the event is captured, it goes only to the capturing handler.
        ev.Capture(id, capture);
        calls.Clear();
        ev.Trigger(id, null, 9);
        Assert.Equal(new[] { "capture" }, calls);
        ev.UnCapture(id, capture);

        // Off is given the same handler, sender and priority that were used in On.
        ev.Off(id, high, null, 12);
        ev.Off(id, low, null, 1);
        calls.Clear();
        // bySender is still registered, but a trigger with a null sender skips it, so nothing
        // runs.
        ev.Trigger(id, null, 10);
        Assert.Empty(calls);
    }

    [Fact]
    public void EventSys_once_listener_that_triggers_its_own_event_runs_once()
    {
        var ev = Global.__EventSys__;
        const int id = 990002;
        int runs = 0;
        // The handler triggers its own event from inside itself; the test expects only one run, so
        // the nested Trigger must no longer reach the once listener.
        ev.Once(id, e => { runs++; if (runs < 3) ev.Trigger(id); });
        ev.Trigger(id);
        Assert.Equal(1, runs);
        ev.Trigger(id);
        Assert.Equal(1, runs);
    }

    /// <summary>
    /// Counts its OnUpdate calls; update is enabled in the constructor.
    /// </summary>
    class Ticker : Entity
    {
        public int updates;
        public Ticker() { enableUpdate = true; }
        protected override void OnUpdate(float deltaTime) { updates++; }
    }

    [Fact]
    public void Entity_updates_only_between_Init_and_Reset_or_Delete()
    {
        var ticker = new Ticker();
        // Each OnUpdate call on the loop is one frame: one tick after Init, none after Reset, one
        // more after the second Init and none after Delete.
        ticker.Init();
        CLR.__Loop__.OnUpdate();
        Assert.Equal(1, ticker.updates);
        ticker.Reset();
        CLR.__Loop__.OnUpdate();
        Assert.Equal(1, ticker.updates);
        ticker.Init();
        CLR.__Loop__.OnUpdate();
        Assert.Equal(2, ticker.updates);
        ticker.Delete();
        CLR.__Loop__.OnUpdate();
        Assert.Equal(2, ticker.updates);
    }

    [Fact]
    public void ActionSys_runs_other_threads_actions_on_the_update_ten_per_frame()
    {
        var actions = Global.__ActionSys__;
        ((IRelease)actions).Init();
        var ran = new List<int>();
        var worker = new Thread(() =>
        {
            for (int i = 0; i < 12; i++)
            {
                int n = i;
                // n copies i, so each action adds its own value and not the loop variable's final
                // one.
                actions.Excute(() => ran.Add(n));
            }
        });
        worker.Start();
        // Join makes sure all 12 actions are queued before any frame runs; none of them ran on the
        // worker.
        worker.Join();
        Assert.Empty(ran);

        CLR.__Loop__.OnUpdate();
        // Twelve queued actions drain as 10 in the first frame and the remaining 2 in the next;
        // ran is touched only from the test thread during these updates.
        Assert.Equal(10, ran.Count);
        CLR.__Loop__.OnUpdate();
        Assert.Equal(12, ran.Count);
    }

    [Fact]
    public void ThreadSys_runs_a_worker_until_its_pass_count_and_can_end_it()
    {
        var threads = Global.__ThreadSys__;
        ((IRelease)threads).Init();
        int passes = 0;
        bool lastState = true;
        // The last argument -3 asks for three passes: the callback gets state true on each pass
        // and then once state false when the worker ends. Interlocked is used because the callback
        // runs on the worker thread.
        int id = threads.Start(1, (state, dt, all) => { if (state) Interlocked.Increment(ref passes); else lastState = false; return true; }, 0, -3);
        // A started worker gets a positive id, and the test expects no pass to have happened
        // before Start returns.
        Assert.True(id > 0);
        Assert.Equal(0, passes);
        Assert.True(World.RunUntil(() => !lastState));
        Assert.Equal(3, passes);

        int running = 0;
        int id2 = threads.Start(1, (state, dt, all) => { Interlocked.Increment(ref running); return true; });
        Assert.True(World.RunUntil(() => running > 2));
        // After End, the first 50 ms lets a pass in progress finish; the count must then stay
        // still over the next 50 ms.
        threads.End(id2);
        Thread.Sleep(50);
        int after = running;
        Thread.Sleep(50);
        Assert.Equal(after, running);
        // A null callback is refused with -1.
        Assert.Equal(-1, threads.Start(1, null));
    }

    [Fact]
    public void ThreadSys_worker_with_a_run_time_stops_after_about_that_many_seconds()
    {
        var threads = Global.__ThreadSys__;
        ((IRelease)threads).Init();
        bool ended = false;
        var clock = System.Diagnostics.Stopwatch.StartNew();
        // Here the last argument, 1, is a run time in seconds rather than a pass count; the worker
        // should report its end (state false) after about a second.
        int id = threads.Start(20, (state, dt, all) => { if (!state) ended = true; return true; }, 0, 1);
        bool stopped = World.RunUntil(() => ended, 10);
        // The worker is also ended explicitly, in case the limit ran out first.
        threads.End(id);
        Assert.True(stopped);
        Assert.True(clock.Elapsed.TotalSeconds >= 0.9);
    }

    [Fact]
    public void ThreadSys_after_a_reset_gives_new_threads_ids_that_can_be_used()
    {
        // A separate ThreadSys is built through its non-public constructor and Reset before any
        // Init; Start must still return a usable positive id.
        var threads = (ThreadSys)System.Activator.CreateInstance(typeof(ThreadSys), true);
        threads.Reset();
        Assert.True(threads.Start(1, (state, dt, all) => true) > 0);
    }

    [Fact]
    public void TimerSys_fires_by_interval_after_delay_and_obeys_pause_restart_unregister()
    {
        var timers = (TimerSys)Global.__TimerSys__;
        ((IRelease)Global.__ThreadSys__).Init();
        ((IRelease)Global.__ActionSys__).Init();
        ((IRelease)timers).Init();

        var ticks = new List<bool>();
        // The arguments are the callback, an interval of 0.05 s, a delay of 0.05 s and -3 for
        // three firings; end is true only on the last firing, giving false, false, true.
        long index = timers.Register((end, interval, all) => ticks.Add(end), 0.05f, 0.05f, -3);
        Assert.True(World.RunUntil(() => ticks.Count == 3));
        Assert.Equal(new[] { false, false, true }, ticks);

        int count = 0;
        // With only an interval given, the timer repeats until it is unregistered.
        long repeat = timers.Register((end, interval, all) => count++, 0.02f);
        Assert.True(World.RunUntil(() => count > 0));
        timers.Pause(repeat);
        // The first 0.2 s wait lets any firing already under way land; the count must then not
        // move during the second wait.
        World.RunUntil(() => false, 0.2);
        int paused = count;
        World.RunUntil(() => false, 0.2);
        Assert.Equal(paused, count);
        timers.Restart(repeat);
        Assert.True(World.RunUntil(() => count > paused));
        // UnRegister reports true for a live timer; the same two-wait check then shows that it no
        // longer fires.
        Assert.True(timers.UnRegister(repeat));
        World.RunUntil(() => false, 0.2);
        int stopped = count;
        World.RunUntil(() => false, 0.2);
        Assert.Equal(stopped, count);
    }

    [Fact]
    public void TimerSys_timer_with_a_duration_ends_when_that_time_has_passed()
    {
        var timers = (TimerSys)Global.__TimerSys__;
        ((IRelease)Global.__ThreadSys__).Init();
        ((IRelease)Global.__ActionSys__).Init();
        ((IRelease)timers).Init();

        int count = 0;
        bool ended = false;
        // Interval 0.1 s, no delay and a positive last argument of 0.5, a duration in seconds:
        // about five firings, the last with end true.
        timers.Register((end, interval, all) => { count++; ended |= end; }, 0.1f, 0, 0.5f);
        // The wait also stops after more than five firings, which the range check below then
        // fails.
        Assert.True(World.RunUntil(() => ended || count > 5, 10));
        Assert.True(ended);
        Assert.InRange(count, 1, 5);
    }

    [Fact]
    public void TimerSys_unregistered_timer_reports_its_end_on_the_main_thread()
    {
        var timers = (TimerSys)Global.__TimerSys__;
        ((IRelease)Global.__ThreadSys__).Init();
        ((IRelease)Global.__ActionSys__).Init();
        ((IRelease)timers).Init();

        int thread = 0;
        // A 10 s interval keeps the timer from firing on its own during the test.
        long index = timers.Register((end, interval, all) => { if (end) thread = System.Environment.CurrentManagedThreadId; }, 10f);
        // Unregistering a live timer still calls back once with end true.
        Assert.True(timers.UnRegister(index));
        Assert.True(World.RunUntil(() => thread != 0));
        // The end report arrives on the test thread, which is the one pumping frames in RunUntil.
        Assert.Equal(System.Environment.CurrentManagedThreadId, thread);
    }

    [Fact]
    public void GameFSM_switches_state_on_E_GAME_FS_CHANGE()
    {
        var fsm = new GameFSM();
        Assert.Null(fsm.curState);
        // The state can be named by a string or given as a number boxed as double.
        Global.__EventSys__.Trigger(EventID.E_GAME_FS_CHANGE, null, "Login");
        Assert.Equal(GameFSMState.Login, fsm.curState.stateName);
        Global.__EventSys__.Trigger(EventID.E_GAME_FS_CHANGE, null, (double)GameFSMState.Create);
        Assert.Equal(GameFSMState.Create, fsm.curState.stateName);
        // An unknown name leaves the current state as it was.
        Global.__EventSys__.Trigger(EventID.E_GAME_FS_CHANGE, null, "NoSuchState");
        Assert.Equal(GameFSMState.Create, fsm.curState.stateName);
        fsm.Exit();
        Global.__EventSys__.Clear();
    }
}

public class PrineTiaTests
{
    public class Sample
    {
        [PrineTia.Field] public int count;
        [PrineTia.Property] public string Name { get; set; }
        [PrineTia.Method] public int Add(int a, int b) { return a + b; }
        [PrineTia.Method] public string Add(string a) { return a + "!"; }
    }

    [Fact]
    public void ReflectCollect_picks_overloads_and_reads_and_writes_members()
    {
        // Register scans the type and returns its collector; Get<Sample> returns that same
        // collector, and Instance builds a new Sample.
        var collect = ReflectCollect.Register(typeof(Sample));
        var sample = (Sample)collect.Instance();
        Assert.NotNull(sample);
        Assert.Same(collect, ReflectCollect.Get<Sample>());

        // Excute picks the overload from the arguments: two ints go to Add(int, int) and one
        // string goes to Add(string).
        Assert.Equal(3, collect.Excute("Add", sample, 1, 2));
        Assert.Equal("a!", collect.Excute("Add", sample, "a"));

        collect.Set("count", 5, sample);
        collect.Set("Name", "n", sample);
        Assert.Equal(5, sample.count);
        // Get reads the field or property by name and gives it back as the requested type.
        Assert.Equal(5, collect.Get<int>("count", sample));
        Assert.Equal("n", collect.Get<string>("Name", sample));
        // Asking for a string property as int gives null instead of throwing, and so does calling
        // an unknown method.
        Assert.Null(collect.Get("Name", sample, typeof(int)));
        Assert.Null(collect.Excute("Missing", sample));
    }

    public class OverloadSample
    {
        [PrineTia.Field] public static int total;
        [PrineTia.Property] public static string Label { get; set; }
        [PrineTia.Method] public string Pick(int a) { return "int"; }
        [PrineTia.Method] public string Pick(long a, int b = 0) { return "long"; }
        [PrineTia.Method] public string Pick(string a, string b = "") { return "string"; }
        [PrineTia.Method] public int Sum(int a, int b) { return a + b; }
    }

    [Fact]
    public void ReflectCollect_matches_overloads_by_type_and_reaches_static_members()
    {
        var collect = ReflectCollect.Register(typeof(OverloadSample));
        var sample = (OverloadSample)collect.Instance();

        // Overloads are matched by argument type: an int picks Pick(int) over Pick(long, int), a
        // long picks the long overload, and a string picks the one with a default second
        // parameter.
        Assert.Equal("int", collect.Excute("Pick", sample, 5));
        Assert.Equal("long", collect.Excute("Pick", sample, 5L));
        Assert.Equal("string", collect.Excute("Pick", sample, "x"));
        // The extra argument is not used: Sum(1, 2, 9) returns 3.
        Assert.Equal(3, collect.Excute("Sum", sample, 1, 2, 9));

        // Static members are set and read with no instance.
        collect.Set("total", 7);
        collect.Set("Label", "static");
        Assert.Equal(7, OverloadSample.total);
        Assert.Equal("static", OverloadSample.Label);
        Assert.Equal(7, collect.Get<int>("total"));
        Assert.Equal("static", collect.Get("Label"));
    }

    [Fact]
    public void K2V_finds_by_index_name_and_key_and_removes()
    {
        var map = new K2V<string>();
        // Add returns the map, so calls chain; Named attaches a name and Keyed an integer key to
        // an item that was already added.
        map.Add("a").Named("a", "first").Keyed("a", 100);
        map.Add("b").Add("c").Named("c", "third", false);
        Assert.Equal(3, map.Count);
        Assert.Equal("a", map.Find("first"));
        // Find with an int serves both lookups here: 100 is found as a key and 1 as an index.
        Assert.Equal("a", map.Find(100));
        Assert.Equal("b", map.Find(1));
        Assert.Equal("c", map.Find("third"));
        Assert.True(map.ContainsKey(100));

        map.Remove("a");
        Assert.Equal(2, map.Count);
        Assert.False(map.ContainsKey(100));
        // Removing a drops its key and shifts the indexes down, so index 0 is now b.
        Assert.Equal("b", map.Find(0));

        var seen = new List<string>();
        while (map.MoveNext()) seen.Add(map.Current);
        // MoveNext and Current walk the remaining items in insertion order.
        Assert.Equal(new[] { "b", "c" }, seen);
    }

    [Fact]
    public void Value_BindChild_and_KVBinder_keep_one_or_many()
    {
        var one = new Value { valueEnum = Value.ContainerEnum.One };
        one.Add(1);
        one.Add(2);
        // A One container keeps only the last value added.
        Assert.Equal(2, one.value);

        var many = new Value { valueEnum = Value.ContainerEnum.Array, uniqueness = true };
        var x = new object();
        // With uniqueness set, the second x is dropped, so three adds give a length of 2.
        many.Adds(new[] { x, x, new object() });
        Assert.Equal(2, many.Length);
        many.Remove(x);
        Assert.Equal(1, many.Length);

        var binder = new KVBinder();
        binder.Bind("key").Name("n").To(1).To(2);
        var binding = binder.GetBinding("key", "n");
        // In KVBinder, two To calls on one named binding collect both values in an object array.
        Assert.Equal(new object[] { 1, 2 }, (object[])binding.value);
        // Looking up the key without the name used at Bind gives no binding.
        Assert.Null(binder.GetBinding("key"));

        var single = new TVBinder(Value.ContainerEnum.One);
        single.Bind<string>().To(1).To(2);
        // A TVBinder made with One keeps the last value, and a binding with no given name is named
        // "__".
        Assert.Equal(2, single.GetBinding(typeof(string)).value);
        Assert.Equal("__", single.GetBinding(typeof(string)).name);
    }
}
