using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

using PrineTia;

/// <summary>
/// Singleton owning one TcpSession. Worker threads fill the byte and message queues, and OnUpdate
/// drives the state machine and dispatches the decoded messages.
/// </summary>
[SingletonAttribute]
[PrineTia.InjectFlag(key = typeof(ISessionSys), isSingleton = true)]
public class SessionSys : Instance<SessionSys>, ISessionSys
{
    /// <summary>
    /// 每次读取数据的长度
    /// </summary>
    const int C_BUFFER_SIZE = 1024;

    /// <summary>
    /// 重连次数
    /// </summary>
    const int C_RETRY_COUNT = 5;

    /// <summary>
    /// 离线时间
    /// </summary>
    const int C_OFFLINE_TIME_CLOSE = 10;

    /// <summary>
    /// 身份验证超时时间
    /// </summary>
    const int C_TIME_OUT_LENGTH = 300000;

    /// <summary>
    /// 读数据线程
    /// </summary>
    int _readThIdx = 0;

    /// <summary>
    /// 发数据线程
    /// </summary>
    int _sendThIdx = 0;

    /// <summary>
    /// 未处理数据缓存区
    /// </summary>
    Queue<byte[]> _readBuffers = new Queue<byte[]>();
    
    /// <summary>
    /// 发送数据缓存区
    /// </summary>
    Queue<byte[]> _sendBuffers = new Queue<byte[]>();

    /// <summary>
    /// 等待处理消息
    /// </summary>
    Queue<IMessage> _decodeWMsgs = new Queue<IMessage>();

    /// <summary>
    /// 最近一次处理的消息
    /// </summary>
    Queue<IMessage> _decodeRMsgs = new Queue<IMessage>();

    /// <summary>
    /// 重连次数
    /// </summary>
    int _retryCount = C_RETRY_COUNT;

    /// <summary>
    /// 连线离线时间
    /// </summary>
    float _offlineTimes = C_OFFLINE_TIME_CLOSE;

    /// <summary>
    /// 流转换器
    /// </summary>
    IStreamConvert _streamConvert;

    /// <summary>
    /// 服务器IP
    /// </summary>
    public string serverIP { get; protected set; }

    /// <summary>
    /// 服务器端口
    /// </summary>
    public int serverPort { get; protected set; }

    /// <summary>
    /// 与服务器连接对象
    /// </summary>
    TcpSession _session = null;

    /// <summary>
    /// 是否已连接
    /// </summary>
    public bool isConnected { get { return _session != null && _session.isConnected; } }

    /// <summary>
    /// 会话状态
    /// </summary>
    public SessionType state { get; protected set; }

    /// <summary>
    /// Socket 地址类型
    /// </summary>
    AddressFamily serverAddress;

    /// <summary>
    /// 连接结果
    /// </summary>
    CAction<bool> _On_Connected = null;

    public SessionSys()
        : base()
    {
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    /// <param name="ip">IP 地址</param>
    /// <param name="port">端口</param>
    /// <param name="address">连接地址类型</param>
    public virtual void Connect(string ip, int port, CAction<bool> connectCB = null, AddressFamily address = AddressFamily.InterNetwork)
    {
        // If already connected, nothing reconnects: the new callback is only told true.
        if (!isConnected)
        {
            _readBuffers.Clear();
            _sendBuffers.Clear();

            // The converter is taken once and reused for every connect. Clear drops any partial
            // frame left from the previous link.
            if (_streamConvert == null)
                _streamConvert = StreamConvertManager.GetInstance().TakeStreamConvert();
            _streamConvert.Clear();
            
            serverIP = ip;
            serverPort = port;
            serverAddress = address;
            _On_Connected = connectCB;
            _retryCount = 0;

            // ReConnect reads serverIP, serverPort and serverAddress, so they must be assigned
            // before this call.
            ReConnect();
        }
        else if (connectCB != null)
        {
            connectCB(true);
        }
    }

    public virtual void Send(string msg)
    {
        if (!string.IsNullOrEmpty(msg))
        {
            Send(System.Text.Encoding.UTF8.GetBytes(msg));
        }
    }

    /// <summary>
    /// 发送消息
    /// </summary>
    /// <param name="bs">数据内容</param>
    public void Send(byte[] bs)
    {
        // Data sent while state is not Linked is dropped, not queued for later.
        if (bs != null && state == SessionType.Linked)
        {
            // The send worker dequeues under the same lock.
            lock (_sendBuffers)
                _sendBuffers.Enqueue(bs);
            // ThreadSys.ReStart ignores ids <= 0, so before the first link nothing is woken here.
            Global.__ThreadSys__.ReStart(_sendThIdx);
        }
    }

    /// <summary>
    /// 只能手动关闭的连接
    /// </summary>
    public virtual void Close()
    {
        // Close is set first so that _session_Event_Close and _session_Event_Connect do not switch
        // the state to Retry during the shutdown.
        state = SessionType.Close; //认为手动关闭
        try
        {
            if (isConnected) _session.Close(true, true); //主动关闭
        }
        catch (Exception ex)
        {
            _session.Reset(); //强制关闭
            Entity.log.Exception(ex);
        }

        _readBuffers.Clear();
        _sendBuffers.Clear();

        serverIP = null;
        _session = null;
        _On_Connected = null;

        // The last argument true marks a manual close for E_SESSION_CLOSE listeners.
        Global.__EventSys__.Trigger(EventID.E_SESSION_CLOSE, this, true);
    }

    /// <summary>
    /// 断线后重连
    /// </summary>
    public virtual void ReConnect()
    {
        if (!isConnected)
        {
            state = SessionType.Idle;
            // Each attempt gets a new TcpSession: the old one still closes and resets itself on its
            // socket thread after its events, and the handlers ignore any session but _session.
            _session = new TcpSession();

            _session.Event_Connect -= _session_Event_Connect;
            _session.Event_Recv -= _session_Event_Recv;
            _session.Event_Close -= _session_Event_Close;

            _session.Event_Connect += _session_Event_Connect;
            _session.Event_Recv += _session_Event_Recv;
            _session.Event_Close += _session_Event_Close;

            // The same C_TIME_OUT_LENGTH is compared against lastActiveTimeLength in OnUpdate.
            _session.Init(serverIP, serverPort, TcpType.Client,C_BUFFER_SIZE, serverAddress, C_TIME_OUT_LENGTH);
            
            _session.Client();
            _session.enableSendThread = false;
        }
    }

    /// <summary>
    /// 重置
    /// </summary>
    public override void Reset()
    {
        base.Reset();
        Close();
    }

    /// <summary>
    /// 数据接收处理
    /// </summary>
    /// <param name="arg1">状态码</param>
    /// <param name="arg2">处理数据</param>
    void _session_Event_Recv(object arg1, byte[] arg2)
    {
        // arg1 is compared with a boxed false. Any other status with non-empty data is queued.
        if (!arg1.Equals(false) && arg2 != null && arg2.Length > 0)
        {
            // The read worker dequeues under the same lock.
            lock (_readBuffers)
                _readBuffers.Enqueue(arg2);
            Global.__ThreadSys__.ReStart(_readThIdx);
        }
    }

        /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="obj">会话</param>
    /// <param name="reset">是否重置</param>
    void _session_Event_Close(TcpSession obj, bool reset)
    {
        // Only a reset close of the current session stops the workers. Ids go back to 0 so the
        // next successful connect starts new ones.
        if (obj == _session && reset)
        {
            // A manual Close is never overridden. Retry is set only while _retryCount is below
            // C_RETRY_COUNT.
            if(state != SessionType.Close && _retryCount<C_RETRY_COUNT)
                state = SessionType.Retry;

            Global.__ThreadSys__.End(_readThIdx);
            Global.__ThreadSys__.End(_sendThIdx);
            _readThIdx = 0;
            _sendThIdx = 0;
        }
    }

    /// <summary>
    /// 连接
    /// </summary>
    /// <param name="arg1">会话</param>
    /// <param name="arg2">是否连接成功</param>
    void _session_Event_Connect(TcpSession arg1, bool arg2)
    {
        if (arg1 == _session && arg2 == true)
        {
            // ThreadSys ids start at 1 and failure returns -1, so <= 0 means there is no worker.
            // New workers wait in ThreadSys until its next OnUpdate, so the ReStart calls below
            // only reach workers that already exist.
            if (_sendThIdx <= 0)
                _sendThIdx = Global.__ThreadSys__.Start(1, SendProcess);
            if (_readThIdx <= 0)
                _readThIdx = Global.__ThreadSys__.Start(1, ReadProcess);

            Global.__ThreadSys__.ReStart(_sendThIdx);
            Global.__ThreadSys__.ReStart(_readThIdx);

            state = SessionType.Linked;
            // A successful link starts the retry count afresh for the next drop.
            _retryCount = 0;

            // The callback and event are queued through ActionSys instead of being called inline.
            // The callback is cleared so it fires once.
            Global.__ActionSys__.Excute(() =>
            {
                if (_On_Connected != null)
                    _On_Connected(arg2);
                _On_Connected = null;

                Global.__EventSys__.Trigger(EventID.E_SESSION_LINKED, this, true);
            });
        }
        else
        {
            Global.__ActionSys__.Excute(() =>
            {
                if (_On_Connected != null)
                    _On_Connected(false);

                Global.__EventSys__.Trigger(EventID.E_SESSION_LINKED, this, false);
            });
            
            // On failure the state goes to Retry unless the session was closed by hand.
            if(state != SessionType.Close)
                state = SessionType.Retry;
        }
    }

    /// <summary>
    /// 消息发送处理
    /// </summary>
    /// <param name="state"></param>
    /// <param name="time"></param>
    /// <param name="all"></param>
    protected virtual bool SendProcess(bool state, float time, float all)
    {
        // Runs on a ThreadSys worker. Returning true keeps it looping, and false parks it until
        // ReStart. At most one buffer is sent per pass.
        if (isConnected)
        {
            if (_sendBuffers.Count > 0)
            {
                byte[] sendBytes = null;
                lock (_sendBuffers)
                {
                    sendBytes = _sendBuffers.Dequeue();
                }

                Log.logger.Warn("send……");
                _session.Send(sendBytes);
            }
        }
        else
        {
            // Losing the link marks OffLine (not over the Retry/Close the close handler set) and
            // parks the send worker.
            if (this.state == SessionType.Linked) this.state = SessionType.OffLine;
            return false;
        }
        
        return _sendBuffers.Count > 0;
    }

    /// <summary>
    /// 数据读取处理
    /// </summary>
    /// <param name="state"></param>
    /// <param name="time"></param>
    /// <param name="all"></param>
    protected virtual bool ReadProcess(bool state, float time, float all)
    {
        // One received chunk is decoded per pass. _streamConvert is passed by ref, so Split may
        // replace it.
        if (_readBuffers.Count > 0)
        {
            byte[] tempBytes = null;
            lock (_readBuffers)
            {
                tempBytes = _readBuffers.Dequeue();
            }

            List<IMessage> datas = MessageTool.Split(ref _streamConvert, tempBytes);
            // The main loop swaps the queues under the same lock.
            lock (_readBuffers)
            if (datas.Count > 0)
            {
                for (int i = 0; i < datas.Count; i++)
                {
                    // Decoded messages go to the write queue only. ProcessMsg reads the other
                    // queue.
                    _decodeWMsgs.Enqueue(datas[i]);
                }
            }
        }

        return _readBuffers.Count > 0;
    }

    /// <summary>
    /// 消息处理
    /// </summary>
    protected void ProcessMsg()
    {
        // At most C_OFFLINE_TIME_CLOSE (10) messages are dispatched per update. A throwing handler
        // is logged and the loop goes on.
        int count = 0;
        while (_decodeRMsgs.Count > 0 && count < C_OFFLINE_TIME_CLOSE)
        {
            try
            {
                count++;
                IMessage item = _decodeRMsgs.Dequeue();
                Global.__EventSys__.Trigger(EventID.E_SESSION_RECV, item.code, item);
            }
            catch (Exception ex)
            {
                Entity.log.Exception(ex);
            }
        }

        // The queues are swapped only once the read queue is empty, so the worker always gets back
        // the emptied one. Example: 25 waiting messages are swapped in on one update, then
        // dispatched as 10, 10 and 5 over the next three.
        lock (_readBuffers)
        if (_decodeRMsgs.Count == 0 && _decodeWMsgs.Count > 0)
        {
            _decodeWMsgs = Interlocked.Exchange(ref _decodeRMsgs, _decodeWMsgs);
        }
    }

    /// <summary>
    /// 重连
    /// </summary>
    protected virtual bool Retry()
    {
        // Retries are allowed while _retryCount is <= C_RETRY_COUNT. Each attempt adds one.
        if (_retryCount > C_RETRY_COUNT)
        {
            return false;
        }

        _retryCount++;
        ReConnect();

        return true;
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="deltaTime"></param>
    protected override void OnUpdate(float deltaTime)
    {
        if (isDeleted) return;
        // The state machine is skipped only after a manual Close while disconnected. Message
        // dispatch runs on every update regardless.
        if (isConnected || state != SessionType.Close)
        {
            switch (state)
            {
                case SessionType.Retry:
                    if (!Retry())
                    {
                        state = SessionType.OffLine;
                        Global.__EventSys__.Trigger(EventID.E_SESSION_OFFINE,this, true);
                    }
                    break;
                case SessionType.Linked:
                    // Compared with the same limit that was passed to TcpSession.Init.
                    if (_session.lastActiveTimeLength > C_TIME_OUT_LENGTH)
                    {
                        state = SessionType.TimeOut;
                        Global.__EventSys__.Trigger(EventID.E_SESSION_TIMEOUT, this, true);
                    }
                    break;
            }
        }
        ProcessMsg();
    }
}
