/*
 * Wraps one TCP socket driven by SocketAsyncEventArgs, used as a listener, as an outgoing client,
 * or as a wrapper for a socket the listener accepted. Init stores the endpoint and creates the
 * socket. Server binds, listens and re-arms Accept after each completion, wrapping each accepted
 * socket in a new session through IniClient; Client connects asynchronously, and ConnectHandler
 * then starts the receive loop and sends queued data. Each received chunk is copied and raised
 * unframed through Event_Recv, and sending keeps at most one SendAsync in flight, queuing the rest
 * in _sendBuffs under that queue's lock.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using PrineTia;


public class TcpSession
{
    /// <summary>
    /// Default receive timeout in seconds, and the send and receive timeout given to accepted
    /// sockets.
    /// </summary>
    public const int C_NET_TIME_OUT = 60;

    private string _key;

    private bool _isConnected;

    private IPEndPoint _point;

    /// <summary>
    /// A new instance is made for each send in _Send, and the previous one is disposed at that
    /// point.
    /// </summary>
    private SocketAsyncEventArgs _sendArgs;

    /// <summary>
    /// Holds the connect arguments while a connect is pending, then the receive arguments.
    /// ConnectHandler disposes the connect ones.
    /// </summary>
    private SocketAsyncEventArgs _recvArgs;

    /// <summary>
    /// 发送完成
    /// </summary>
    private bool _isSendComplete = true;

    /// <summary>
    /// 是否开启发送线程
    /// </summary>
    public bool enableSendThread;

    /// <summary>
    /// 发送线程开启状态
    /// </summary>
    private bool _startSendThread;

    /// <summary>
    /// 待发送数据缓存
    /// </summary>
    private Queue<byte[]> _sendBuffs = new Queue<byte[]>();

    /// <summary>
    /// 超时时长(ms)
    /// </summary>
    private int _timeOut = 100000;

    /// <summary>
    /// KEY
    /// </summary>
    public string key
    {
        // Built lazily as ip:port and cached. Close without dispose keeps it, so _Send and Client
        // can reconnect; Reset clears it.
        get
        {
            if (_key == null && ip != null) _key = string.Format("{0}:{1}", ip, port);
            return _key;
        }
    }

    /// <summary>
    /// 初始化完成
    /// </summary>
    public bool isInit { get; protected set; }

    /// <summary>
    /// ip
    /// </summary>
    public string ip { get; protected set; }

    /// <summary>
    /// port
    /// </summary>
    public int port { get; protected set; }

    /// <summary>
    /// 协议类型
    /// </summary>
    public AddressFamily addressFamily { get; protected set; }

    /// <summary>
    /// 套接口
    /// </summary>
    public Socket socket { get; protected set; }

    /// <summary>
    /// 连接状态
    /// </summary>
    public bool isConnected
    {
        get
        {
            // For a listening session, _isConnected means the socket is bound and listening.
            return socket != null && _isConnected;
        }
    }

    /// <summary>
    /// 套接字类型
    /// </summary>
    public TcpType tcpType { get; protected set; }

    /// <summary>
    /// 超时
    /// </summary>
    public int timeOut { get; set; }

    /// <summary>
    /// 缓冲长度
    /// </summary>
    public int buffSize { get; set; }

    /// <summary>
    /// 最后活动时间
    /// </summary>
    public DateTime lastActiveTime { get; protected set; }

    /// <summary>
    /// 距离最后一次活动时间(ms)
    /// </summary>
    public double lastActiveTimeLength { get { return (DateTime.Now - lastActiveTime).TotalMilliseconds; } }

    #region 事件

    /// <summary>
    /// 启动事件
    /// </summary>
    public event Action<TcpSession, object> Event_Start;

    /// <summary>
    /// 服务端 接受连接事件
    /// </summary>
    public event Action<TcpSession, TcpSession> Event_Accept;

    /// <summary>
    /// 客户端 连接事件
    /// </summary>
    public event Action<TcpSession, bool> Event_Connect;

    /// <summary>
    /// 接收数据事件
    /// </summary>
    public event Action<object, byte[]> Event_Recv;

    /// <summary>
    /// 连接断开事件
    /// </summary>
    public event Action<TcpSession, bool> Event_Close;

    /// <summary>
    /// 错误日志
    /// </summary>
    public event Action<string> Event_Error;

    #endregion 事件

    #region static

    /// <summary>
    /// One lock is shared by every TcpSession, so Bind, Listen and every Accept, Connect, Receive
    /// and Send issue call are serialized across all sessions.
    /// </summary>
    private static object _lockSocket = new object();

    #endregion static

    public TcpSession()
    {
        lastActiveTime = DateTime.Now;
    }

    /// <summary>
    /// Unhooks and disposes both argument objects, then clears the endpoint, the flags and the
    /// connect, receive and close handlers. Event_Start, Event_Accept and Event_Error stay
    /// subscribed. The socket reference is dropped without being closed, which is why Close closes
    /// it before calling this.
    /// </summary>
    public void Reset()
    {
        try
        {
            if (_recvArgs != null)
            {
                lock (_recvArgs)
                {
                    // Checked again inside the lock in case another thread cleared the field in
                    // the meantime.
                    if (_recvArgs != null)
                    {
                        _recvArgs.UserToken = null;
                        _recvArgs.AcceptSocket = null;
                        _recvArgs.Completed -= receive_Completed;
                        _recvArgs.Dispose();
                        _recvArgs = null;
                    }
                }
            }

            if (_sendArgs != null)
            {
                lock (_sendArgs)
                {
                    if (_sendArgs != null)
                    {
                        _sendArgs.UserToken = null;
                        _sendArgs.AcceptSocket = null;
                        _sendArgs.Completed -= send_Completed;
                        _sendArgs.Dispose();
                        _sendArgs = null;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log.logger.Exception(e);
        }

        ip = null;
        port = 0;
        socket = null;
        _point = null;
        tcpType = TcpType.None;
        _isConnected = false;
        // 释放时未完成的发送不会再回调，下次使用从可发送开始
        _isSendComplete = true;
        _key = null;
        isInit = false;
        Event_Connect = null;
        Event_Recv = null;
        Event_Close = null;
    }

    /// <summary>
    /// 初始化（1024*10）
    /// </summary>
    /// <param name="ip"></param>
    /// <param name="port"></param>
    /// <param name="tcpType"></param>
    /// <returns></returns>
    public TcpSession Init(string ip, int port, TcpType tcpType, int buffSize, AddressFamily adf = AddressFamily.InterNetwork, int timeOut = 0)
    {
        // Settings are stored before validation. With an empty ip or a non-positive port no socket
        // is created and isInit is not set here.
        this.tcpType = tcpType;
        this.ip = ip;
        this.port = port;
        this.buffSize = buffSize;
        _timeOut = timeOut;
        if (!string.IsNullOrEmpty(ip) && port > 0)
        {
            this.addressFamily = adf;
            this.socket = new Socket(adf, SocketType.Stream, ProtocolType.Tcp);
            // A timeOut of 0 or less falls back to 60000 ms; sends get a fixed 20000 ms.
            this.socket.ReceiveTimeout = timeOut > 0 ? timeOut : 1000 * C_NET_TIME_OUT;//默认60s
            this.socket.SendTimeout = 20 * 1000;
            // ip must be numeric address text: IPAddress.Parse throws for a host name, and nothing
            // here catches it.
            this._point = new IPEndPoint(IPAddress.Parse(this.ip), this.port);
            Init();
        }
        else
        {
            Log.logger.Error("IP is null Or Port is Error");
        }

        return this;
    }

    /// <summary>
    /// 初始化客户端
    /// </summary>
    /// <returns></returns>
    public TcpSession IniClient(Socket socket, int buffSize, TcpSession server)
    {
        // Wraps an accepted socket as a Client-type session so that _Send will transmit on it.
        // Nothing is set up when the socket is null or not connected.
        this.socket = socket;
        this.tcpType = TcpType.Client;
        if (this.socket != null && this.socket.Connected)
        {
            this._isConnected = true;
            socket.ReceiveTimeout = C_NET_TIME_OUT * 1000;
            socket.SendTimeout = C_NET_TIME_OUT * 1000;
            this.ip = ((IPEndPoint)socket.RemoteEndPoint).Address.ToString();
            this.port = ((IPEndPoint)socket.RemoteEndPoint).Port;
            this.addressFamily = socket.RemoteEndPoint.AddressFamily;
            this.buffSize = buffSize;
            this._point = (IPEndPoint)socket.RemoteEndPoint;
            // The socket is already connected, so Client only starts the receive loop.
            Client();

            if (this.isConnected && server != null)
            {
                // Closing the listening session closes this connection too. The handler added
                // below removes this one from the server when the connection closes, so the
                // server's event stops holding closed sessions.
                Action<TcpSession, bool> onServerClose = (s, b) =>
                {
                    Close();
                };
                server.Event_Close += onServerClose;
                // 本连接关闭时从服务端的关闭事件上摘掉
                Event_Close += (s, b) => server.Event_Close -= onServerClose;
            }

            Init();
        }
        return this;
    }

    /// <summary>
    /// 初始化完成
    /// </summary>
    public void Init()
    {
        isInit = true;
    }

    #region 服务逻辑

    /// <summary>
    /// 监听
    /// </summary>
    public void Server(int listenLimit)
    {
        // A listening session never sends, so the send thread is switched off.
        enableSendThread = false;
        // Runs only when there is a socket that is not yet listening or connected.
        if (!isConnected && socket != null)
        {
            try
            {
                lock (_lockSocket)
                {
                    socket.Bind(_point);
                    socket.Listen(listenLimit);
                    _isConnected = true;
                    if (Event_Start != null)
                        Event_Start(this, key);
                    Log.logger.Info("Server On : " + key);
                    lastActiveTime = DateTime.Now;
                    Accept();
                }
            }
            catch (Exception e)
            {
                _isConnected = false;
                Log.logger.Exception(e);
            }
        }
    }

    /// <summary>
    /// 连接客户端
    /// </summary>
    protected void Accept(SocketAsyncEventArgs a = null)
    {
        if (isConnected)
        {
            // One argument object is reused for every accept. Handlers are removed before being
            // added so it stays subscribed once, and AcceptSocket is cleared so AcceptAsync
            // creates a new socket.
            if (a == null) a = new SocketAsyncEventArgs();
            a.Completed -= accept_Completed;
            a.Completed += accept_Completed;
            a.AcceptSocket = null;
            try
            {
                lock (_lockSocket)
                {
                    // A false return means the accept finished synchronously and no Completed
                    // event will fire, so it is handled here.
                    if (!socket.AcceptAsync(a))
                    {
                        AcceptHandler(a);
                    }
                }
            }
            catch (Exception e)
            {
                // Error also closes and resets this session, which ends the accept loop.
                Error(e.Message + "--" + e.StackTrace);
                Log.logger.Exception(e);
            }
        }
    }

    #endregion 服务逻辑

    #region 客户端逻辑

    /// <summary>
    /// 连接
    /// </summary>
    public void Client()
    {
        // A connected session only restarts receiving. Otherwise a closed session with a
        // remembered key rebuilds its socket from the stored settings; after Reset the key is gone
        // and Error closes the session.
        if (isConnected && socket.Connected)
        {
            Receive(_recvArgs);
        }
        else
        {
            if (socket == null)
            {
                if (!string.IsNullOrEmpty(key))
                    Init(ip, port, tcpType, buffSize, addressFamily, _timeOut);
                else
                {
                    Error("ip is null");
                    return;
                }
            }

            // 非释放关闭后留下的接收参数仍挂着接收回调和旧缓冲，连接时换新的
            if (_recvArgs != null)
            {
                _recvArgs.Completed -= receive_Completed;
                _recvArgs.Dispose();
            }
            // The receive field carries the connect; on success ConnectHandler replaces it with
            // receive arguments.
            _recvArgs = new SocketAsyncEventArgs();
            _recvArgs.Completed -= connect_Completed;
            _recvArgs.Completed += connect_Completed;
            _recvArgs.UserToken = socket;
            _recvArgs.RemoteEndPoint = _point;
            try
            {
                lock (_lockSocket)
                {
                    if (!socket.ConnectAsync(_recvArgs))
                    {
                        ConnectHandler(_recvArgs);
                    }
                }
            }
            catch (Exception e)
            {
                Log.logger.Exception(e);
                _isConnected = false;
                Error(e.Message);
                return;
            }
        }
        // Reached once the connect has been started, so Event_Start fires before the outcome is
        // known unless the connect completed synchronously.
        lastActiveTime = DateTime.Now;
        if (Event_Start != null)
            Event_Start(this, string.Format("Client [{0}:{1}] is Linked!!!", ip, port));
    }

    #endregion 客户端逻辑

    /// <summary>
    /// 接收数据
    /// </summary>
    protected void Receive(SocketAsyncEventArgs e)
    {
        try
        {
            if (isConnected)
            {
                // The first receive after connecting builds arguments with a buffer of buffSize
                // bytes; later calls reuse _recvArgs and its buffer.
                if (e == null)
                {
                    e = new SocketAsyncEventArgs();
                    e.Completed += receive_Completed;
                    e.UserToken = socket;
                    e.SetBuffer(new byte[buffSize], 0, buffSize);
                    _recvArgs = e;
                }

                lock (_lockSocket)
                {
                    // Synchronous completions are handled inline, and RecvHandler then re-arms the
                    // next receive.
                    if (!socket.ReceiveAsync(_recvArgs))
                    {
                        RecvHandler(_recvArgs);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Log.logger.Exception(ex);
            Error(ex.Message);
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    public void Send(byte[] message)
    {
        if (enableSendThread)
        {
            // 入队与线程标记的判断在发送线程退出判断的同一把锁内
            lock (_sendBuffs)
            {
                // Only one worker is queued at a time. Because it clears _startSendThread under
                // this lock, a message queued just as it exits starts a new worker.
                _sendBuffs.Enqueue(message);
                if (!_startSendThread)
                {
                    _startSendThread = true;
                    ThreadPool.QueueUserWorkItem(SendThread, 0);
                }
            }
        }
        else
        {
            _Send(message);
        }
    }

    /// <summary>
    /// 发送线程
    /// </summary>
    private void SendThread(object o)
    {
        // 持锁判断与退出，等待时（Monitor.Wait）放开锁让 Send 入队
        lock (_sendBuffs)
        {
            // Sends one message whenever none is in flight, then waits up to 1 ms. It stops when
            // the queue empties, the connection drops or Close clears the flag; messages left then
            // stay queued.
            while (_startSendThread && _sendBuffs.Count > 0 && isConnected)
            {
                if (_isSendComplete)
                {
                    _Send(_sendBuffs.Dequeue());
                }
                Monitor.Wait(_sendBuffs, 1);
            }
            _startSendThread = false;
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    private void _Send(byte[] message)
    {
        // Only Client-type sessions send, which includes sessions wrapped by IniClient. Null
        // messages are ignored.
        if (tcpType == TcpType.Client && message != null)
        {
            if (isConnected && socket.Connected)
            {
                // 上一次发送未完成时先入队，由 SendHandler 完成后接着发
                lock (_sendBuffs)
                if (_isSendComplete)
                {
                    // Marking busy before SendAsync keeps a second send from starting until
                    // SendHandler clears the flag.
                    _isSendComplete = false;
                    if (_sendArgs != null) _sendArgs.Dispose();
                    _sendArgs = new SocketAsyncEventArgs();
                    _sendArgs.UserToken = socket;
                    _sendArgs.Completed += send_Completed;
                    _sendArgs.SetBuffer(message, 0, message.Length);
                    lock (_lockSocket)
                    {
                        if (!socket.SendAsync(_sendArgs))
                        {
                            SendHandler(_sendArgs);
                        }
                    }
                }
                else
                {
                    // With the send thread on, SendThread takes queued messages instead of
                    // SendHandler.
                    _sendBuffs.Enqueue(message);
                }
            }
            else
            {
                // Disconnected with a known endpoint: close quietly without Reset, which also
                // empties the queue, then queue this message and reconnect. ConnectHandler sends
                // it once connected, so only this message survives the reconnect.
                if (!string.IsNullOrEmpty(key))
                {
                    Close(false, false);
                    _sendBuffs.Enqueue(message);
                    Client();
                }
            }
        }
    }

    /// <summary>
    /// 关闭连接
    /// </summary>
    public void Close(bool dispose = true, bool triggerevent = true)
    {
        // With no socket nothing is closed here, but dispose still runs Reset.
        if (socket != null)
        {
            // 先标记断开：关闭时结束的接收回调不能把非释放关闭再当成断线关闭（释放）
            _isConnected = false;
            try
            {
                // Shutdown only runs on a connected socket, and Close runs even if Shutdown
                // throws.
                if (socket.Connected)
                    socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception e)
            {
                Log.logger.Exception(e);
            }
            finally
            {
                socket.Close();
            }

            socket = null;

            // Queued data is dropped, and any send thread stops at its next check.
            if (_sendBuffs != null) _sendBuffs.Clear();
            _startSendThread = false;
            Debug.Log("----------------CLOSE--------------");
            if (triggerevent)
            {
                if (Event_Close != null)
                    Event_Close(this, dispose);
                Log.logger.Info("{0}:{1} Close", this.tcpType, _key);
            }
        }

        if (dispose)
        {
            // Reset runs after the close event, so Event_Close handlers fire before they are
            // cleared.
            Reset();
        }
    }

    /// <summary>
    /// 错误日志
    /// </summary>
    protected void Error(string msg)
    {
        Log.logger.Error(msg);
        if (Event_Error != null)
            Event_Error(msg);
        // Every error ends with a full Close, which also clears the connect, receive and close
        // handlers.
        Close();
    }

    #region 异步回调

    private void accept_Completed(object sender, SocketAsyncEventArgs e)
    {
        try
        {
            // Completed handlers run on I/O completion threads, so exceptions are logged here
            // instead of escaping there.
            AcceptHandler(e);
        }
        catch (Exception ex)
        {
            Log.logger.Exception(ex);
        }
    }

    private void connect_Completed(object sender, SocketAsyncEventArgs e)
    {
        try
        {
            ConnectHandler(e);
        }
        catch (Exception ex)
        {
            Log.logger.Exception(ex);
        }
    }

    private void receive_Completed(object sender, SocketAsyncEventArgs e)
    {
        try
        {
            RecvHandler(e);
        }
        catch (Exception ex)
        {
            Log.logger.Exception(ex);
        }
    }

    private void send_Completed(object sender, SocketAsyncEventArgs e)
    {
        try
        {
            SendHandler(e);
        }
        catch (Exception ex)
        {
            Log.logger.Exception(ex);
        }
    }

    #endregion 异步回调

    #region 完成事件回调

    private void AcceptHandler(SocketAsyncEventArgs args)
    {
        if (args != null)
        {
            SocketError err = args.SocketError;
            // Aborted means the listening socket was closed, and returning without Accept ends the
            // loop.
            if (err == SocketError.OperationAborted)
            {
                //延迟函数抛出后 Error995;服务器主线程销毁 对应线程报995错误
                return;
            }

            if (err == SocketError.Success)
            {
                // A new session wraps the socket only when someone subscribes to Event_Accept.
                Socket client = args.AcceptSocket;
                if (Event_Accept != null)
                    Event_Accept(this, new TcpSession().IniClient(client, buffSize, this));
                Log.logger.Info("---------------Client:{0} Linked-------------------", client.RemoteEndPoint.ToString());
                // 没有接收者时不保留这个连接
                if (Event_Accept == null) client.Close();
            }
            // Other errors also re-arm the accept with the same arguments; Accept stops only once
            // the session is no longer connected.
            Accept(args);
        }
    }

    private void ConnectHandler(SocketAsyncEventArgs args)
    {
        if (args.SocketError == SocketError.Success)
        {
            // Receive(null) puts fresh receive arguments in _recvArgs before this connect object
            // is disposed below. SendHandler(null) then sends the first message queued while
            // disconnected, unless the send thread is on.
            _isConnected = true;
            Log.logger.Debug("Connect : " + socket.RemoteEndPoint);
            Receive(null);
            SendHandler(null);
            if (this.Event_Connect != null) this.Event_Connect(this, true);
        }
        else
        {
            if (this.Event_Connect != null) this.Event_Connect(this, false);
            // A failed connect closes with dispose, clearing ip and port, so the session needs
            // Init again before it can connect.
            Close();
        }
        // Runs in both cases: the connect arguments are single-use, so they are detached and
        // disposed.
        args.AcceptSocket = null;
        args.UserToken = null;
        args.Completed -= connect_Completed;
        args.Dispose();
        args = null;
    }

    private void RecvHandler(SocketAsyncEventArgs args)
    {
        lastActiveTime = DateTime.Now;
        lock (this)
        {
            if (args.BytesTransferred > 0 && args.SocketError == SocketError.Success)//Tcp连接正在正常运行
            {
                // The data is copied because the next ReceiveAsync reuses the receive buffer.
                byte[] bytes = new byte[args.BytesTransferred];
                Array.Copy(args.Buffer, args.Offset, bytes, 0, bytes.Length);

                if (Event_Recv != null)
                    Event_Recv(this, bytes);
                Log.logger.Debug(string.Format("Recv Success :{0}->{1} ", key, bytes.Length));
            }
            else
            {
                if (args.SocketError == SocketError.TimedOut)
                {
                    //接收超时 关闭连接但不释放
                    Log.logger.Debug("Recv Timeout");
                    // Closes without Reset, keeping the endpoint and handlers so Client or _Send
                    // can reconnect; Event_Close gets false.
                    Close(false);
                    return;
                }
                else
                {
                    //接受字节流为空//几乎都是服务端主动断开
                    Log.logger.Debug("接收字节为空，关闭连接");
                    // Subscribers get sender false and null data as the disconnect signal.
                    if (Event_Recv != null)
                        Event_Recv(false, null);
                    // If Close already ran, for example after a local close, isConnected is false
                    // and the session is not closed and reset a second time.
                    if (isConnected)
                        Close();
                    return;
                }
            }
        }
        // Receiving is re-armed only after a successful chunk; both failure branches return before
        // this.
        Receive(args);
    }

    private void SendHandler(SocketAsyncEventArgs args)
    {
        Log.logger.Debug("send over");
        // args is null when called from ConnectHandler, which has no send result to check.
        if (args != null && args.SocketError != SocketError.Success)
        {
            // A failed send frees the slot, then closes with Reset.
            _isSendComplete = true;
            Close();
            return;
        }

        // 置完成与取下一条在同一把锁内，其间新的发送不会插到队列中的数据前面
        lock (_sendBuffs)
        {
            _isSendComplete = true;
            // With the send thread on, the thread dequeues instead. Otherwise the next queued
            // message goes out now; _Send takes this lock again, which is allowed because the same
            // thread already holds it.
            if (!enableSendThread && _sendBuffs.Count > 0)
            {
                _Send(_sendBuffs.Dequeue());
            }
        }
        lastActiveTime = DateTime.Now;
    }

    #endregion 完成事件回调
}
