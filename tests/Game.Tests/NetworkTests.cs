/*
 * Exercises the game's networking against real loopback sockets and a local HTTP listener. The
 * static constructor builds the action, thread, HTTP and session systems once, and tests then
 * reach the shared session through Global. Tests wait for callbacks and events by pumping frames
 * with World.RunUntil. The Events recorder subscribes to the session events for the length of one
 * test and unsubscribes on dispose, so later tests don't log into it. Socket tests either run the
 * game server through Program.Run or accept a raw socket to control the exact bytes sent. HTTP
 * tests go through the Web listener and the Http helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PrineTia;
using Xunit;

public class NetworkTests
{
    /// <summary>
    /// Touching World.Root runs its static setup before any system is created. The four systems are
    /// then pre-created and initialised in this order, once for the class, before the first test
    /// body runs.
    /// </summary>
    static NetworkTests()
    {
        var _ = World.Root;
        CLR.__Creator__.PreCreate<IActionSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IThreadSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<IHttpSys>().Run<IRelease>().Init();
        CLR.__Creator__.PreCreate<ISessionSys>().Run<IRelease>().Init();
    }

    static ISessionSys Session { get { return Global.__SessionSys__; } }

    /// <summary>Records the session events (and received messages) until disposed.</summary>
    sealed class Events : IDisposable
    {
        /// <summary>
        /// Each non-receive event is logged as "id:first argument", for example E_SESSION_LINKED
        /// followed by ":True". Received messages go to msgs instead.
        /// </summary>
        public readonly List<string> log = new List<string>();
        public readonly List<IMessage> msgs = new List<IMessage>();
        /// <summary>
        /// The one delegate instance is kept so that Dispose can pass the same delegate to Off that
        /// the constructor passed to On.
        /// </summary>
        readonly CAction<IEventArgs> _call;
        static readonly int[] ids = { EventID.E_SESSION_LINKED, EventID.E_SESSION_CLOSE, EventID.E_SESSION_OFFINE, EventID.E_SESSION_TIMEOUT, EventID.E_SESSION_RECV };
        public Events()
        {
            _call = e =>
            {
                // Event data is an object array; for E_SESSION_RECV the first element is the
                // message, and for the other ids it is the value logged after the colon.
                var a = (object[])e.data;
                if (e.id == EventID.E_SESSION_RECV) msgs.Add((IMessage)a[0]);
                else log.Add(e.id + ":" + a[0]);
            };
            foreach (int id in ids) Global.__EventSys__.On(id, _call);
        }
        public void Dispose()
        {
            foreach (int id in ids) Global.__EventSys__.Off(id, _call);
        }
    }

    /// <summary>
    /// Binding to port 0 makes the OS pick a free port, which is read back and then released. The
    /// Web listener takes it, and the unreachable-URL test relies on nothing listening there.
    /// </summary>
    static int FreePort()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return port;
    }

    static byte[] Frame(int code, string body)
    {
        return MessageTool.Pack(code, Encoding.UTF8.GetBytes(body)).ToArray();
    }

    /// <summary>
    /// The link callback sets linked, and RunUntil waits for both the callback and the Linked
    /// state. The link must then have reported success, and the LINKED event must have carried
    /// True.
    /// </summary>
    static void Connect(int port, Events ev)
    {
        bool? linked = null;
        Session.Connect("127.0.0.1", port, ok => linked = ok);
        Assert.True(World.RunUntil(() => linked != null && Session.state == SessionType.Linked));
        Assert.True(linked);
        Assert.Contains(EventID.E_SESSION_LINKED + ":True", ev.log);
    }

    [Fact]
    public void Session_links_to_the_game_server_and_gets_messages_back_in_order()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var stop = new CancellationTokenSource();
        // Program.Run serves on the already started listener until the token is cancelled, and the
        // finally block stops it even if an assert fails.
        var server = Program.Run(listener, stop.Token);
        using (var ev = new Events())
        {
            try
            {
                Connect(((IPEndPoint)listener.LocalEndpoint).Port, ev);
                // One message goes through MessageTool.Send and one as a raw frame through
                // Session.Send, and the server is expected to send both back in the same order.
                MessageTool.Send(101, Encoding.UTF8.GetBytes("first"));
                Session.Send(Frame(102, "second"));
                Assert.True(World.RunUntil(() => ev.msgs.Count >= 2));
                Assert.Equal(new[] { 101, 102 }, ev.msgs.Select(m => m.code));
                Assert.Equal(new[] { "first", "second" }, ev.msgs.Select(m => Encoding.UTF8.GetString(m.body)));

                // No frame is pumped after Close, so the CLOSE:True entry and the disconnected
                // state must be set before Close returns.
                Session.Close();
                Assert.Equal(EventID.E_SESSION_CLOSE + ":True", ev.log.Last());
                Assert.False(Session.isConnected);
            }
            finally
            {
                stop.Cancel();
                server.Wait(2000);
            }
        }
    }

    [Fact]
    public void Session_splits_two_frames_of_one_read_and_joins_a_frame_over_two_reads()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using (var ev = new Events())
        {
            // No game server is used here; the test accepts the socket itself so it controls how
            // bytes are split across reads.
            Session.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            using (Socket peer = listener.AcceptSocket())
            {
                Assert.True(World.RunUntil(() => Session.state == SessionType.Linked));
                // Two whole frames in a single send must come out as two messages.
                peer.Send(Frame(7, "a").Concat(Frame(8, "bb")).ToArray());
                Assert.True(World.RunUntil(() => ev.msgs.Count == 2));

                byte[] third = Frame(9, "split body");
                // Only the first 14 bytes of the frame are sent, leaving it incomplete. Over the
                // next 0.3 s of frames the count must stay at 2, so the partial bytes are held
                // until the rest arrives.
                peer.Send(third.Take(14).ToArray());
                World.RunUntil(() => false, 0.3);
                Assert.Equal(2, ev.msgs.Count);
                peer.Send(third.Skip(14).ToArray());
                Assert.True(World.RunUntil(() => ev.msgs.Count == 3));
                Assert.Equal(new[] { 7, 8, 9 }, ev.msgs.Select(m => m.code));
                Assert.Equal("split body", Encoding.UTF8.GetString(ev.msgs[2].body));
                Session.Close();
            }
            listener.Stop();
        }
    }

    [Fact]
    public void Session_retries_after_the_server_stops_then_goes_offline()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var stop = new CancellationTokenSource();
        var server = Program.Run(listener, stop.Token);
        using (var ev = new Events())
        {
            Connect(((IPEndPoint)listener.LocalEndpoint).Port, ev);
            stop.Cancel();
            server.Wait(2000);
            // The server is gone, so every reconnect fails. Within 20 s the session must reach
            // OffLine and raise the OFFINE event with True; the failure message shows the state
            // and the log.
            Assert.True(World.RunUntil(() => Session.state == SessionType.OffLine && ev.log.Contains(EventID.E_SESSION_OFFINE + ":True"), 20), Session.state + " " + string.Join(",", ev.log));
            // Exactly six failed link attempts are expected before the session gives up.
            Assert.Equal(6, ev.log.Count(s => s == EventID.E_SESSION_LINKED + ":False"));
            Session.Close();
        }
    }

    [Fact]
    public void Session_relinks_after_every_drop_by_the_server_not_only_the_first_five()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            Session.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            // Each drop follows a successful relink, so each starts its retries afresh.
            for (int i = 0; i < 8; i++)
            {
                // Pending turns true when the session's reconnect attempt is queued on the
                // listener. Disposing the accepted socket at the end of each using block drops the
                // link again, eight times in all.
                Assert.True(World.RunUntil(() => listener.Pending(), 10), "no reconnect after drop " + i);
                using (Socket peer = listener.AcceptSocket())
                {
                    Assert.True(World.RunUntil(() => Session.state == SessionType.Linked && Session.isConnected, 10));
                }
            }
        }
        finally
        {
            Session.Close();
            listener.Stop();
        }
    }

    [Fact]
    public void Tcp_session_reconnects_after_a_non_disposing_close_and_sends_only_the_new_data()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var got = new List<string>();
        bool ended = false;
        var tcp = new TcpSession().Init("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, TcpType.Client, 1024);
        // A first argument equal to false marks the end of the receive and sets ended; any other
        // call carries data. Both fields are locked here and in every wait condition that reads
        // them.
        tcp.Event_Recv += (o, b) => { lock (got) { if (o.Equals(false)) ended = true; else got.Add(Encoding.UTF8.GetString(b)); } };
        try
        {
            tcp.Client();
            using (Socket peer = listener.AcceptSocket())
            {
                Assert.True(World.RunUntil(() => tcp.isConnected));
                peer.Send(Encoding.UTF8.GetBytes("hello"));
                Assert.True(World.RunUntil(() => { lock (got) return got.Count == 1; }));
                // Closed without dispose, as on a receive timeout; the next receive, once it is
                // pending, ends with the close.
                World.RunUntil(() => false, 0.5);
                // The two false arguments close the link without disposing the session, which the
                // later Send relies on to reconnect.
                tcp.Close(false, false);
                World.RunUntil(() => { lock (got) return ended; }, 2);
            }

            // A send on the dropped link connects again and then sends it.
            tcp.Send(Encoding.UTF8.GetBytes("again"));
            Assert.True(World.RunUntil(() => listener.Pending(), 10));
            using (Socket peer = listener.AcceptSocket())
            {
                // The 10 s receive timeout keeps a missing send from blocking the test forever.
                peer.ReceiveTimeout = 10000;
                var buf = new byte[4096];
                int n = peer.Receive(buf);
                // The peer must get exactly "again", so nothing sent before the drop is sent
                // again.
                Assert.Equal("again", Encoding.UTF8.GetString(buf, 0, n));
                peer.Send(Encoding.UTF8.GetBytes("world"));
                Assert.True(World.RunUntil(() => { lock (got) return got.Count >= 2; }));
                // The extra 0.2 s gives any duplicate or stray delivery time to show up before the
                // list is compared.
                World.RunUntil(() => false, 0.2);
                lock (got) Assert.Equal(new[] { "hello", "world" }, got);
                Assert.True(tcp.isConnected);
            }
        }
        finally
        {
            tcp.Close();
            listener.Stop();
        }
    }

    [Fact]
    public void Split_refuses_a_frame_with_length_below_8()
    {
        IStreamConvert stream = null;
        var bad = new byte[12];
        // Twelve zero bytes with byte 3 set to 4 form the undersized-length frame the test name
        // describes. Split must return no messages and leave the stream empty, so a valid frame
        // that follows still parses on its own.
        bad[3] = 4;
        Assert.Empty(MessageTool.Split(ref stream, bad));
        Assert.Equal(0, stream.Length);
        var ok = MessageTool.Split(ref stream, Frame(5, "x"));
        Assert.Equal(5, Assert.Single(ok).code);
        StreamConvertManager.GetInstance().Recover(stream);
    }

    // HTTP: a local listener that answers "METHOD body"; /hold never answers.
    sealed class Web : IDisposable
    {
        /// <summary>
        /// The listener is bound to a port found by FreePort. Serve runs on the thread pool, so
        /// hits is bumped with Interlocked because the tests read it from their own thread.
        /// </summary>
        readonly HttpListener _l = new HttpListener();
        public readonly string url;
        public string contentType;
        public int hits;
        public Web()
        {
            url = "http://127.0.0.1:" + FreePort() + "/";
            _l.Prefixes.Add(url);
            _l.Start();
            Task.Run(Serve);
        }
        async Task Serve()
        {
            try
            {
                while (true)
                {
                    var c = await _l.GetContextAsync();
                    Interlocked.Increment(ref hits);
                    // Requests to /hold are counted and then left without a response, so the
                    // client only ends them by timing out or cancelling.
                    if (c.Request.Url.AbsolutePath == "/hold") continue;
                    contentType = c.Request.ContentType;
                    string body = new StreamReader(c.Request.InputStream).ReadToEnd();
                    byte[] bs = Encoding.UTF8.GetBytes(c.Request.HttpMethod + " " + body);
                    c.Response.OutputStream.Write(bs, 0, bs.Length);
                    c.Response.Close();
                }
            }
            catch (Exception) { }
        }
        public void Dispose() { _l.Close(); }
    }

    /// <summary>
    /// start issues the request with a callback that records the state and response. after then
    /// runs before any frame is pumped, and RunUntil waits up to seconds for the callback, passing
    /// 0.002f as its third argument. The "unset" value is returned only if the callback never
    /// fires, and the assert fails first in that case.
    /// </summary>
    static (byte, string) Http(Action<CAction<byte, string>> start, Action after = null, double seconds = 10)
    {
        bool done = false;
        byte state = 0;
        string res = "unset";
        start((s, r) => { done = true; state = s; res = r; });
        if (after != null) after();
        Assert.True(World.RunUntil(() => done, seconds, 0.002f));
        return (state, res);
    }

    [Fact]
    public void Http_get_and_post_return_the_body_finished()
    {
        using (var web = new Web())
        {
            // The server echoes an empty body for the GET, so the "ignored" data argument is not
            // sent with it.
            Assert.Equal(((byte)HttpState.FINISHED, "GET "), Http(cb => Global.__HttpSys__.GetRequest(web.url + "g", cb, "ignored")));
            Assert.Equal(((byte)HttpState.FINISHED, "POST hello"), Http(cb => Global.__HttpSys__.Request(web.url + "p", cb, "hello")));
        }
    }

    [Fact]
    public void Http_form_mode_sends_the_json_fields()
    {
        using (var web = new Web())
        {
            // Form mode turns the JSON into url-encoded fields; the space in "a b" becomes '+'.
            var (state, res) = Http(cb => Global.__HttpSys__.Request(web.url + "f", cb, "{\"name\":\"a b\",\"n\":2}", "POST", true));
            Assert.Equal((byte)HttpState.FINISHED, state);
            // Substring(5) strips the echoed "POST " prefix, and sorting drops any dependence on
            // field order.
            Assert.Equal(new[] { "n=2", "name=a+b" }, res.Substring(5).Split('&').OrderBy(s => s));
            Assert.StartsWith("application/x-www-form-urlencoded", web.contentType);
        }
    }

    [Fact]
    public void Http_unreachable_url_ends_with_the_error_state_after_the_retries()
    {
        // FreePort returns a port with no listener, so each attempt fails to connect; the final
        // state must be ERROR with a non-empty message.
        var (state, res) = Http(cb => Global.__HttpSys__.GetRequest("http://127.0.0.1:" + FreePort() + "/", cb));
        Assert.Equal((byte)HttpState.ERROR, state);
        Assert.False(string.IsNullOrEmpty(res));
    }

    [Fact]
    public void Http_each_attempt_times_out_and_is_retried_then_reported()
    {
        using (var web = new Web())
        {
            bool done = false;
            byte state = 0;
            Global.__HttpSys__.GetRequest(web.url + "hold", (s, r) => { done = true; state = s; });
            Assert.True(World.RunUntil(() => done, 20, 0.5f));
            Assert.Equal((byte)HttpState.TIMEOUT, state);
            // Six requests in total are expected to reach /hold before the TIMEOUT is reported.
            Assert.True(World.RunUntil(() => web.hits == 6, 2));
        }
    }

    [Fact]
    public void Http_cancelled_request_finishes_with_a_null_response()
    {
        using (var web = new Web())
        {
            string url = web.url + "hold";
            // One frame is pumped so the request is under way before Cancel is called with the
            // same URL. A cancel is then reported as FINISHED with a null response.
            var (state, res) = Http(cb => Global.__HttpSys__.GetRequest(url, cb), () => { World.Frame(); Global.__HttpSys__.Cancel(url); });
            Assert.Equal((byte)HttpState.FINISHED, state);
            Assert.Null(res);
        }
    }

    [Fact]
    public void Http_form_mode_attempts_time_out_each_and_the_abandoned_one_does_not_fail_the_next()
    {
        using (var web = new Web())
        {
            bool done = false;
            byte state = 0;
            Global.__HttpSys__.Request(web.url + "hold", (s, r) => { done = true; state = s; }, "{\"n\":1}", "POST", true);
            Assert.True(World.RunUntil(() => done, 30, 0.05f));
            Assert.Equal((byte)HttpState.TIMEOUT, state);
        }
    }

    [Fact]
    public void Http_cancelled_form_request_finishes_with_a_null_response()
    {
        using (var web = new Web())
        {
            string url = web.url + "hold";
            // The helper first waits until the server has seen the form request, then cancels it.
            // The half-second real-time sleep passes before any frame is pumped, so the cancelled
            // attempt has time to end before the state is read.
            var (state, res) = Http(cb => Global.__HttpSys__.Request(url, cb, "{\"n\":1}", "POST", true),
                () => { World.RunUntil(() => web.hits == 1, 5, 0.001f); Global.__HttpSys__.Cancel(url); Thread.Sleep(500); });
            Assert.Equal((byte)HttpState.FINISHED, state);
            Assert.Null(res);
        }
    }
}
