// The project's own interfaces: the shapes that Entity, the *Sys singletons, config rows, event
// args and the script layer implement, and that callers reach through Global / CLR.
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

#region 生命周期

/// <summary>
/// 可释放对象——初始化、重置与删除
/// </summary>
public interface IRelease
{
    /// <summary>
    /// 是否已初始化
    /// </summary>
    bool isInit { get; }

    /// <summary>
    /// 是否已删除
    /// </summary>
    bool isDeleted { get; }

    /// <summary>
    /// 初始化入口
    /// </summary>
    void Init(params object[] args);

    /// <summary>
    /// 重置
    /// </summary>
    void Reset();

    /// <summary>
    /// 删除入口
    /// </summary>
    void Delete();
}

/// <summary>
/// 实体——带唯一编号与脚本类型的可释放对象
/// </summary>
public interface IEntity : IRelease
{
    /// <summary>
    /// 公共唯一编号
    /// </summary>
    long uid { get; }

    /// <summary>
    /// 脚本类型
    /// </summary>
    ScriptType scriptType { get; }
}

/// <summary>
/// 生命周期驱动
/// </summary>
public interface ILoop
{
    /// <summary>
    /// 添加Update事件（同一委托只保留一份）
    /// </summary>
    void AddUpdate(CAction<float> update);

    /// <summary>
    /// 移除Update事件
    /// </summary>
    void RemoveUpdate(CAction<float> update);

    /// <summary>
    /// 心跳，每帧由外部调用一次
    /// </summary>
    void OnUpdate();
}

#endregion 生命周期

#region 日志

/// <summary>
/// 日志接口
/// </summary>
public interface ILog
{
    /// <summary>
    /// 输出等级：低于此等级的日志被丢弃
    /// </summary>
    MyLogType enableLogType { get; set; }

    void Debug(string format, params object[] args);

    void Info(string format, params object[] args);

    void Warn(string format, params object[] args);

    void Error(string format, params object[] args);

    void Exception(System.Exception e);
}

#endregion 日志

#region 事件

/// <summary>
/// 事件参数
/// </summary>
public interface IEventArgs
{
    /// <summary>
    /// 事件ID
    /// </summary>
    int id { get; }

    /// <summary>
    /// 发送者
    /// </summary>
    object sender { get; }

    /// <summary>
    /// 事件数据
    /// </summary>
    object data { get; }
}

/// <summary>
/// 带类型数据的事件参数
/// </summary>
public interface IEventArgs<T> : IEventArgs
{
    /// <summary>
    /// 类型化的事件数据
    /// </summary>
    new T data { get; }
}

/// <summary>
/// 事件管理接口
/// </summary>
public interface IEventSys
{
    void Capture(int eventID, CAction<IEventArgs> call, object sender = null);

    void Capture<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null);

    void UnCapture(int eventID, CAction<IEventArgs> call, object sender = null);

    void UnCapture<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null);

    void On(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8);

    void On<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8);

    void Once(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8);

    void Once<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8);

    void Off(int eventID, CAction<IEventArgs> call, object sender = null, int priority = 8);

    void Off<T>(int eventID, CAction<IEventArgs<T>> call, object sender = null, int priority = 8);

    void Trigger(int eventID, object sender = null, params object[] args);

    void TriggerEx<T>(int eventID, T args, object sender = null);

    /// <summary>
    /// 清除所有普通监听（捕获保留）
    /// </summary>
    void Clear();
}

#endregion 事件

#region 系统

/// <summary>
/// 主线程调度接口
/// </summary>
public interface IActionSys
{
    /// <summary>
    /// 主线程上立即执行，其他线程排队到主线程执行
    /// </summary>
    void Excute(CAction call);

    /// <summary>
    /// 记录主线程，返回当前是否主线程
    /// </summary>
    bool SetMainThread();
}

/// <summary>
/// 线程管理接口
/// </summary>
public interface IThreadSys
{
    /// <summary>
    /// 派生线程，返回线程ID（失败为-1）
    /// </summary>
    int Start(int interval, RAction<bool, float, float, bool> call, int delay = 0, int runTime = 0);

    /// <summary>
    /// 关闭线程
    /// </summary>
    void End(int index);

    /// <summary>
    /// 暂停线程
    /// </summary>
    void Pause(int index);

    /// <summary>
    /// 重启线程
    /// </summary>
    void ReStart(int index);
}

/// <summary>
/// http请求接口
/// </summary>
public interface IHttpSys
{
    void GetRequest(string url, CAction<byte, string> call, string data = null);

    void Request(string url, CAction<byte, string> call, string data = null, string method = "POST", bool isKv = false);

    void Cancel(string url);

    void Clear();
}

/// <summary>
/// 网络会话接口
/// </summary>
public interface ISessionSys
{
    /// <summary>
    /// 服务器IP
    /// </summary>
    string serverIP { get; }

    /// <summary>
    /// 服务器端口
    /// </summary>
    int serverPort { get; }

    /// <summary>
    /// 是否已连接
    /// </summary>
    bool isConnected { get; }

    /// <summary>
    /// 会话状态
    /// </summary>
    SessionType state { get; }

    void Connect(string ip, int port, CAction<bool> connectCB = null, AddressFamily address = AddressFamily.InterNetwork);

    void Send(string msg);

    void Send(byte[] bs);

    void Close();

    void ReConnect();
}

/// <summary>
/// 加载数据
/// </summary>
public interface ILoadData
{
    /// <summary>
    /// 资源数据
    /// </summary>
    byte[] data { get; }

    /// <summary>
    /// 加载错误信息
    /// </summary>
    string error { get; }

    /// <summary>
    /// 资源路径
    /// </summary>
    string path { get; }

    /// <summary>
    /// 资源加载进度（0-1）
    /// </summary>
    float progress { get; }

    /// <summary>
    /// 资源长度
    /// </summary>
    uint length { get; }

    /// <summary>
    /// 流加载对象
    /// </summary>
    object obj { get; }
}

/// <summary>
/// 加载管理接口
/// </summary>
public interface ILoadSys
{
    ILoadData Load(string path);

    void LoadAsync(string path, CAction<ILoadData> call);

    void RegisterLoadAsyncHandler(CAction<string, CAction<ILoadData>> method);

    void RegisterLoadHandler(RAction<string, ILoadData> method);
}

#endregion 系统

#region 配置

/// <summary>
/// 配置行
/// </summary>
public interface IConfig
{
    /// <summary>
    /// 配置表类型ID
    /// </summary>
    int cid { get; }

    /// <summary>
    /// 行ID
    /// </summary>
    int id { get; }

    /// <summary>
    /// 原始字段值
    /// </summary>
    object this[string key] { get; }
}

/// <summary>
/// 表数据转换
/// </summary>
public interface ITabConvert
{
    /// <summary>
    /// 由表数据填充
    /// </summary>
    void From(Hashtable tab);

    /// <summary>
    /// 转出表数据
    /// </summary>
    Hashtable To();
}

/// <summary>
/// 配置管理接口
/// </summary>
public interface IConfigSys
{
    IConfig GetConfig(int cid, int id);

    IConfig GetConfig(int cid, RAction<IConfig, bool> condition);

    T GetConfig<T>(int cid, int id) where T : IConfig;

    T GetConfig<T>(int cid, RAction<T, bool> condition) where T : IConfig;

    List<IConfig> GetConfigs(int cid, RAction<IConfig, bool> condition = null);

    List<T> GetConfigs<T>(int cid, RAction<T, bool> condition = null) where T : IConfig;

    void Load(string path, CAction callBack = null);

    void Save(string path);
}

#endregion 配置

#region 脚本

/// <summary>
/// 脚本对象——绑定一个脚本路径
/// </summary>
public interface IScript
{
    /// <summary>
    /// 是否已初始化
    /// </summary>
    bool isInit { get; }

    /// <summary>
    /// 初始化脚本
    /// </summary>
    void Init();

    /// <summary>
    /// 调用脚本函数，返回脚本的返回值（无函数时为null）
    /// </summary>
    object[] Call(string func, params object[] args);

    /// <summary>
    /// 重置脚本
    /// </summary>
    void Reset();
}

/// <summary>
/// 脚本系统接口
/// </summary>
public interface IScriptSys
{
    /// <summary>
    /// 启动脚本环境，完成后回调
    /// </summary>
    void Start(CAction call);

    /// <summary>
    /// 按路径创建脚本对象
    /// </summary>
    void CreateScript(string path, ref IScript script);

    /// <summary>
    /// 退出脚本环境
    /// </summary>
    void Exit();

    /// <summary>
    /// 把异常交给脚本系统处理
    /// </summary>
    void ThrowException(System.Exception e);
}

#endregion 脚本
