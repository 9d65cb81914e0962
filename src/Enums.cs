// The project's own enums: script kinds, http/session/tcp states, scene loading, the game flow
// states, character states and log levels.

/// <summary>
/// 脚本类型（与 CLR.CLREnum 对应）
/// </summary>
public enum ScriptType
{
    /// <summary>
    /// Mono 原生（C#）
    /// </summary>
    Mono,
    /// <summary>
    /// CS 注入脚本
    /// </summary>
    CS,
    /// <summary>
    /// 脚本语言（Lua）
    /// </summary>
    Script
}

/// <summary>
/// http请求状态；以 byte 形式回传给回调
/// </summary>
public enum HttpState
{
    IDLE = 0,
    DOWNLOADING = 1,
    FINISHED = 2,
    ERROR = 3,
    TIMEOUT = 4
}

/// <summary>
/// 网络会话状态
/// </summary>
public enum SessionType
{
    /// <summary>
    /// 空闲（正在连接或未连接）
    /// </summary>
    Idle = 0,
    /// <summary>
    /// 已连接
    /// </summary>
    Linked,
    /// <summary>
    /// 断线重连
    /// </summary>
    Retry,
    /// <summary>
    /// 离线
    /// </summary>
    OffLine,
    /// <summary>
    /// 超时
    /// </summary>
    TimeOut,
    /// <summary>
    /// 手动关闭
    /// </summary>
    Close
}

/// <summary>
/// Tcp会话类型
/// </summary>
public enum TcpType
{
    None = 0,
    /// <summary>
    /// 客户端（连接/收发）
    /// </summary>
    Client,
    /// <summary>
    /// 服务端（监听）
    /// </summary>
    Server
}

/// <summary>
/// 场景加载状态
/// </summary>
public enum LoadSceneState
{
    None = 0,
    /// <summary>
    /// 加载中（进度更新）
    /// </summary>
    Process
}

/// <summary>
/// 游戏流程状态（数值与脚本约定一致）
/// </summary>
public enum GameFSMState
{
    None = 0,
    Splash = 1,
    CheckUpdate = 2,
    Init = 3,
    Login = 4,
    Create = 5,
    Gameing = 6,
    Exit = 7
}

/// <summary>
/// 角色状态
/// </summary>
public enum CharacterState
{
    Idle = 0,
    Dead
}

/// <summary>
/// 日志等级，按顺序递增；None 关闭全部输出
/// </summary>
public enum MyLogType
{
    Debug = 0,
    Info = 1,
    Warn = 2,
    Error = 3,
    Exception = 4,
    None = 5
}
