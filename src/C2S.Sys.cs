// The project's own Lua bridge: the C2S functions that hand Lua onto the game's systems
// (session, http, events, scenes, timers, player prefs) and onto the LySDK sign-in/billing SDK.
// Lua callbacks arrive as LuaFunction and are always called on the main thread (through
// IActionSys), with the values unpacked as plain Lua arguments.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using LuaInterface;
using PrineTia;
using UnityEngine;

public static partial class C2S
{
    #region 网络会话

    /// <summary>
    /// 连接服务器；call(success) 在连接结果出来后回调
    /// </summary>
    public static void Connect(string ip, int port, LuaFunction call = null)
    {
        // BoolCallback turns a null Lua function into a null delegate, so without call the connect
        // result reaches no one; otherwise call(ok) runs later through CallLua on the main thread.
        Global.__SessionSys__.Connect(ip, port, BoolCallback(call));
    }

    /// <summary>
    /// 发送原始字节(Lua字符串)；未连接时丢弃
    /// </summary>
    public static void Send(byte[] bytes)
    {
        Global.__SessionSys__.Send(bytes);
    }

    /// <summary>
    /// 按消息帧(Message)打包后发送：协议号、消息序号、消息体
    /// </summary>
    public static void Send(int code, int msgID, byte[] body)
    {
        // The frame is built from the three parts and serialized with Message.ToArray, then goes
        // through the same session Send as the raw-bytes overload above.
        Message msg = new Message();
        msg.code = code;
        msg.msgID = msgID;
        msg.body = body;
        Global.__SessionSys__.Send(msg.ToArray());
    }

    public static void SessionClose()
    {
        Global.__SessionSys__.Close();
    }

    public static bool IsSessionConnected()
    {
        return Global.__SessionSys__.isConnected;
    }

    #endregion 网络会话

    #region http

    /// <summary>
    /// POST请求；call(state, response)，state 为 HttpState 的值(2 成功，3 错误，4 超时)
    /// </summary>
    public static void HttPost(string url, LuaFunction call, string data = null, bool isKv = false)
    {
        Global.__HttpSys__.Request(url, HttpCallback(call), data, "POST", isKv);
    }

    /// <summary>
    /// GET请求；回调同 HttPost
    /// </summary>
    public static void HttpGet(string url, LuaFunction call, string data = null)
    {
        Global.__HttpSys__.GetRequest(url, HttpCallback(call), data);
    }

    /// <summary>
    /// Shared by HttPost and HttpGet: the byte state is cast to int so Lua receives a plain number,
    /// and a null Lua function gives a null delegate, so the request runs without a callback.
    /// </summary>
    private static CAction<byte, string> HttpCallback(LuaFunction call)
    {
        if (call == null) return null;
        return (state, response) => CallLua(call, (int) state, response);
    }

    #endregion http

    #region 事件

    /// <summary>
    /// 每个Lua函数对应的事件委托：On/Capture 创建，Off/UnCapture 按同一Lua函数找回同一委托
    /// </summary>
    private static readonly Dictionary<LuaFunction, CAction<IEventArgs>> _luaListeners = new Dictionary<LuaFunction, CAction<IEventArgs>>();

    /// <summary>
    /// 监听事件；触发时 call(...) 收到 Trigger 的参数(消息 IMessage 展开为 code, msgID, body)
    /// </summary>
    public static void On(int eventID, LuaFunction call, object sender = null, int priority = 8)
    {
        // A null function is ignored here; Off with a null function finds nothing in
        // GetLuaListener and does nothing either.
        if (call == null) return;
        // GetLuaListener(call, true) reuses the delegate already made for this Lua function, so
        // one function registered for several events shares one delegate, and Off can remove it by
        // the function alone.
        Global.__EventSys__.On(eventID, GetLuaListener(call, true), FromLua(sender), priority);
    }

    public static void Off(int eventID, LuaFunction call, object sender = null, int priority = 8)
    {
        // create is false, so Off never adds to _luaListeners; a function never passed to On or
        // Capture yields null and the call is skipped.
        CAction<IEventArgs> listener = GetLuaListener(call, false);
        if (listener != null)
            Global.__EventSys__.Off(eventID, listener, FromLua(sender), priority);
    }

    /// <summary>
    /// 触发事件(无发送者)，参数原样交给监听者；整数值的Lua数字转为 int
    /// </summary>
    public static void Trigger(int eventID, params object[] args)
    {
        // A non-null params array is converted in place; a null one becomes an empty array, so
        // Trigger always gets an array.
        object[] data = args != null ? args : new object[0];
        for (int i = 0; i < data.Length; i++)
        {
            // Example: a Lua 3.0 arrives as double and is stored as int 3, while 2.5 stays a
            // double.
            data[i] = FromLua(data[i]);
        }
        Global.__EventSys__.Trigger(eventID, null, data);
    }

    /// <summary>
    /// 捕获事件：捕获者收到事件后普通监听不再收到
    /// </summary>
    public static void Capture(int eventID, LuaFunction call, object sender = null)
    {
        if (call == null) return;
        Global.__EventSys__.Capture(eventID, GetLuaListener(call, true), FromLua(sender));
    }

    public static void UnCapture(int eventID, LuaFunction call, object sender = null)
    {
        // Same lookup-only rule as Off: UnCapture never creates a delegate, so it can only remove
        // one that Capture or On made.
        CAction<IEventArgs> listener = GetLuaListener(call, false);
        if (listener != null)
            Global.__EventSys__.UnCapture(eventID, listener, FromLua(sender));
    }

    /// <summary>
    /// Holds one delegate per Lua function in _luaListeners. With create true it is made on first
    /// use; with create false it is only looked up. The key is compared with LuaFunction's own
    /// equality.
    /// </summary>
    private static CAction<IEventArgs> GetLuaListener(LuaFunction call, bool create)
    {
        if (call == null) return null;

        CAction<IEventArgs> listener;
        if (!_luaListeners.TryGetValue(call, out listener) && create)
        {
            // The delegate expands the event through ToLuaArgs each time it fires and hands the
            // values to CallLua, which queues the Lua call on the main thread.
            listener = e => CallLua(call, ToLuaArgs(e));
            _luaListeners[call] = listener;
        }
        return listener;
    }

    /// <summary>
    /// 事件数据转为Lua参数：object[] 展开，IMessage 展开为 code, msgID, body
    /// </summary>
    private static object[] ToLuaArgs(IEventArgs e)
    {
        // e.data that is already an object[] is used as the argument list; any other non-null
        // value becomes one argument, and null gives none.
        object[] items = e.data as object[];
        if (items == null)
            items = e.data != null ? new object[] { e.data } : new object[0];

        List<object> args = new List<object>(items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            // Each IMessage becomes three Lua arguments in place of one: data {msg, 5} with code
            // 101 and msgID 7 gives (101, 7, body, 5). A null body becomes an empty byte array,
            // which CallLua pushes as a Lua string.
            IMessage msg = items[i] as IMessage;
            if (msg != null)
            {
                args.Add(msg.code);
                args.Add(msg.msgID);
                args.Add(msg.body != null ? msg.body : new byte[0]);
            }
            else
            {
                args.Add(items[i]);
            }
        }
        return args.ToArray();
    }

    /// <summary>
    /// Lua数字到C#都是 double；整数值转为 int，使发送者与参数和C#一侧的 int 相等
    /// </summary>
    private static object FromLua(object value)
    {
        // Whole doubles inside int range become int, e.g. 8.0 -> 8, so a Lua sender or argument
        // equals a boxed int on the C# side; 8.5 and 3e10 stay doubles.
        if (value is double)
        {
            double d = (double) value;
            if (d == Math.Floor(d) && d >= int.MinValue && d <= int.MaxValue)
                return (int) d;
        }
        else if (value is long)
        {
            // Longs inside int range are narrowed the same way; larger ones stay long.
            long l = (long) value;
            if (l >= int.MinValue && l <= int.MaxValue)
                return (int) l;
        }
        return value;
    }

    #endregion 事件

    #region 场景

    /// <summary>
    /// 经加载界面切换场景；完成后 call(true)，wid > 0 时打开该窗口
    /// </summary>
    public static void ChangeScene(string sceneName, LuaFunction call = null, int wid = 0, params object[] wargs)
    {
        // Both scene calls go to the SceneSys instance from MonoInstance; wid and wargs pass
        // through unchanged, and call only receives the bool result.
        MonoInstance<SceneSys>.Inst.ChangeScene(sceneName, BoolCallback(call), wid, wargs);
    }

    public static void ChangeSceneNoLoading(string sceneName, LuaFunction call = null, int wid = 0, params object[] wargs)
    {
        MonoInstance<SceneSys>.Inst.ChangeSceneNoLoading(sceneName, BoolCallback(call), wid, wargs);
    }

    #endregion 场景

    #region 定时器

    /// <summary>
    /// 注册定时器，返回编号；call(isEnd, interval, elapsed)。
    /// continues：0 一直重复，> 0 持续秒数，< 0 重复次数(-1 只回调一次)
    /// </summary>
    public static long Timer(LuaFunction call, float interval, float delay = 0, float continues = 0)
    {
        // Without a Lua function a null callback is registered, so the timer still runs and still
        // returns an index.
        CAction<bool, float, float> timerCB = null;
        if (call != null)
            timerCB = (isEnd, inv, all) => CallLua(call, isEnd, inv, all);
        // The returned index is what Timer(long) takes to stop this timer.
        return Timers.Register(timerCB, interval, delay, continues);
    }

    /// <summary>
    /// 停止定时器；编号不存在时返回 false
    /// </summary>
    public static bool Timer(long index)
    {
        return Timers.UnRegister(index);
    }

    private static TimerSys Timers
    {
        // Global.__TimerSys__ is cast on every access; the cast throws InvalidCastException if it
        // holds another type.
        get { return (TimerSys) Global.__TimerSys__; }
    }

    #endregion 定时器

    #region 时间

    /// <summary>
    /// 秒数拆为 天、时、分、秒(负数按0)
    /// </summary>
    public static int[] Cale(long seconds)
    {
        // Example: 93784 -> {1, 2, 3, 4}, since 93784 = 86400 + 2*3600 + 3*60 + 4.
        if (seconds < 0) seconds = 0;
        return new int[]
        {
            (int) (seconds / 86400),
            (int) (seconds % 86400 / 3600),
            (int) (seconds % 3600 / 60),
            (int) (seconds % 60)
        };
    }

    /// <summary>
    /// 秒数转为 "hh:mm:ss"(小时不按天截断，负数按0)，例：3725 -> "01:02:05"
    /// </summary>
    public static string ToShortTime(long seconds)
    {
        if (seconds < 0) seconds = 0;
        // Hours are not wrapped at 24 and are padded to at least two digits, e.g. 90000 ->
        // "25:00:00".
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
    }

    /// <summary>
    /// "hh:mm:ss"、"mm:ss" 或 "ss" 转为秒数，ToShortTime 的逆运算
    /// </summary>
    public static long ToSeconds(string time)
    {
        if (string.IsNullOrEmpty(time)) return 0;

        // Each part multiplies the running total by 60 before it is added: "1:02:05" ->
        // (1*60+2)*60+5 = 3725, and "90" alone gives 90. An empty part such as in "1::5" makes
        // long.Parse throw.
        string[] parts = time.Trim().Split(':');
        if (parts.Length > 3) throw new FormatException("invalid time: " + time);

        long seconds = 0;
        for (int i = 0; i < parts.Length; i++)
        {
            seconds = seconds * 60 + long.Parse(parts[i].Trim());
        }
        return seconds;
    }

    #endregion 时间

    #region 本地存储

    public static void SetPlayerPrefsStr(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        // Save follows every write, so each value is written out at once rather than at the next
        // save.
        PlayerPrefs.Save();
    }

    public static string GetPlayerPrefsStr(string key)
    {
        // A missing key reads as an empty string, just as GetPlayerPrefsInt reads a missing key as
        // 0.
        return PlayerPrefs.GetString(key, string.Empty);
    }

    public static void SetPlayerPrefsInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int GetPlayerPrefsInt(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    #endregion 本地存储

    #region 工具

    /// <summary>
    /// UTF8字符串的MD5，32位小写十六进制
    /// </summary>
    public static string GetMd5(string pSourceStr)
    {
        // A null input is hashed as an empty string; each of the 16 hash bytes becomes two
        // lowercase hex digits, giving 32 characters.
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(pSourceStr ?? string.Empty));
        StringBuilder builder = new StringBuilder(hash.Length * 2);
        for (int i = 0; i < hash.Length; i++)
        {
            builder.Append(hash[i].ToString("x2"));
        }
        return builder.ToString();
    }

    public static string GetChannelID()
    {
        LySDK sdk = SDK;
        // Without the SDK component the channel is an empty string; the SDK getter has already
        // logged the error.
        return sdk != null ? sdk.channelID : string.Empty;
    }

    #endregion 工具

    #region SDK

    /// <summary>
    /// 登录；结果以 E_LOGIN_CALLBACK(success, info) 通知
    /// </summary>
    public static void Login()
    {
        // Every SDK call here goes through the SDK getter, so when the component is missing the
        // getter logs and the call does nothing.
        LySDK sdk = SDK;
        if (sdk != null) sdk.Login();
    }

    public static void LoginOut()
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.LoginOut();
    }

    /// <summary>
    /// 支付；结果以 E_PAY_CALLBACK(paid, productId) 通知
    /// </summary>
    public static void Pay(string type)
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.Pay(type);
    }

    /// <summary>
    /// 商品已发放，通知SDK完成该笔支付
    /// </summary>
    public static void PaySuccess(string productId)
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.PaySuccess(productId);
    }

    /// <summary>
    /// 退出游戏；确认后以 E_EXIT_GAME 通知
    /// </summary>
    public static void ExitGame()
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.ExitGame();
    }

    public static void ZalleRoole(string value)
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.ZalleRoole(value);
    }

    public static void EnterGame(string value)
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.EnterGame(value);
    }

    public static void RoleLvUp(string value)
    {
        LySDK sdk = SDK;
        if (sdk != null) sdk.RoleLvUp(value);
    }

    /// <summary>
    /// 已接上事件转发的SDK组件
    /// </summary>
    private static LySDK _sdk;

    /// <summary>
    /// GameRoot 上的SDK组件；首次取到时把它的回调转为游戏事件
    /// </summary>
    private static LySDK SDK
    {
        get
        {
            GameRoot root = GameRoot.Inst;
            // The component is looked up on GameRoot.Inst on every access; _sdk is only used to
            // tell whether it is a new instance.
            LySDK sdk = root != null ? root.GetComponent<LySDK>() : null;
            if (sdk == null)
            {
                Log.logger.Error("LySDK component is missing on GameRoot");
                return null;
            }

            // Handlers are attached only when a different component instance appears, so repeated
            // calls don't stack handlers on the same component.
            if (!ReferenceEquals(sdk, _sdk))
            {
                _sdk = sdk;
                // Each SDK callback is raised again as a game event with no sender and the
                // callback's values as its data.
                sdk.onLogin += (success, info) => Global.__EventSys__.Trigger(EventID.E_LOGIN_CALLBACK, null, success, info);
                sdk.onPay += (paid, productId) => Global.__EventSys__.Trigger(EventID.E_PAY_CALLBACK, null, paid, productId);
                sdk.onExit += () => Global.__EventSys__.Trigger(EventID.E_EXIT_GAME, null);
            }
            return sdk;
        }
    }

    #endregion SDK

    #region Lua回调

    /// <summary>
    /// 结果回调(连接、场景切换)：call(ok)
    /// </summary>
    private static CAction<bool> BoolCallback(LuaFunction call)
    {
        // A null function gives a null delegate, so the callee gets no callback at all, as in
        // HttpCallback and Timer.
        if (call == null) return null;
        return ok => CallLua(call, ok);
    }

    /// <summary>
    /// 在主线程调用Lua函数；Lua已关闭时忽略，错误交给脚本系统。byte[] 以Lua字符串传入
    /// </summary>
    private static void CallLua(LuaFunction func, params object[] args)
    {
        // Liveness is checked twice: here before queueing, and again inside the queued action,
        // because the function may be released before the main thread runs it.
        if (func == null || !func.IsAlive) return;

        Global.__ActionSys__.Excute(() =>
        {
            if (!func.IsAlive) return;
            try
            {
                // If pushing an argument throws, EndPCall runs before the rethrow so the open call
                // is closed, and the outer catch then hands the error on.
                func.BeginPCall();
                try
                {
                    if (args != null)
                    {
                        for (int i = 0; i < args.Length; i++)
                        {
                            // A byte[] goes through PushByteBuffer so Lua receives a string of the
                            // raw bytes; every other value uses the generic Push.
                            byte[] bytes = args[i] as byte[];
                            if (bytes != null)
                                func.PushByteBuffer(bytes);
                            else
                                func.Push(args[i]);
                        }
                    }
                }
                catch
                {
                    func.EndPCall();
                    throw;
                }
                func.PCall();
                func.EndPCall();
            }
            catch (Exception e)
            {
                // Errors are passed to the script system instead of escaping the queued action.
                Global.__ScriptSys__.ThrowException(e);
            }
        });
    }

    #endregion Lua回调
}
