/*
 * Base object that takes over lifecycle work: each instance takes a new id from CLR, Init runs
 * once until Reset clears the flag, may register OnUpdate with the shared loop, and forwards
 * OnInit, Reset and OnDelete to an attached script by name. Delete resets and then deletes only
 * once, and disposing calls Delete if it has not already run.
 */
using System;
using System.Runtime.ConstrainedExecution;
using PrineTia;

/// <summary>
/// 实体类型——MonoBehaviour没有构造方法(MonoBehaviour脚本的初始化按照XML来初始化)且都写在一起(继承关系错乱)，故我们使用实体类完成MonoBehaviour的职责；
/// 特别注意不同的脚本语言只能继承各自的Entity类，不能千万继承父类；
/// </summary>
[InjectFlag(key = typeof(IRelease), name = CLR.CLREnum.CS)/*CS原生注入脚本类型*/]
public class Entity : CriticalFinalizerObject, IRelease, IDisposable
{
    public static readonly CLR.CLREnum C_CLR_Type = CLR.CLREnum.CS;

    public Entity()
    {
        uid = CLR.__Index__;
    }

    public static ILog log { get { return CLR.__Log__; } }

    /// <summary>
    /// 公共唯一编号
    /// </summary>
    public long uid { get; private set; }

    /// <summary>
    /// 脚本类型
    /// </summary>
    public ScriptType scriptType { get { return ScriptType.Mono; } }

    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool isInit { get; protected set; }

    /// <summary>
    /// 是否已删除
    /// </summary>
    public bool isDeleted { get; protected set; }

    /// <summary>
    /// Only read by Init: when true at that moment, OnUpdate is added to the shared loop.
    /// </summary>
    protected bool enableUpdate { private get; set; }

    /// <summary>
    /// 初始化入口
    /// </summary>
    public void Init(params object[] args)
    {
        // A second Init before Reset does nothing, so the arguments from the first call stay in
        // place.
        if (isInit) return;

        _initArgs = args;
        isInit = true;
        isDeleted = false;

        // The script is initialised before OnInit, which passes _initArgs on to the script's own
        // OnInit.
        if (script != null && !script.isInit)
            script.Init();

        OnInit();

        if (enableUpdate) CLR.__Loop__.AddUpdate(OnUpdate);
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    protected object[] _initArgs;

    /// <summary>
    /// 重置方法
    /// </summary>
    public virtual void Reset()
    {
        isInit = false;
        // Init adds OnUpdate again, so a reset or deleted entity no longer updates.
        if (CLR.__Loop__ != null) CLR.__Loop__.RemoveUpdate(OnUpdate);
        script.CallEx("Reset");
    }

    private bool _isDisposed;
    /// <summary>
    /// 删除入口
    /// </summary>
    public void Delete()
    {
        if (isDeleted) return;
        // Set before Reset and OnDelete so that a re-entrant Delete returns early.
        isDeleted = true;

        Reset();
        OnDelete();
    }

    /// <summary>
    /// 初始化方法
    /// </summary>
    protected virtual void OnInit()
    {
        log.Info(GetType().FullName + " init......");
        script.CallEx("OnInit", _initArgs);
    }

    /// <summary>
    /// 删除方法
    /// </summary>
    protected virtual void OnDelete()
    {
        script.CallEx("OnDelete");
    }

    protected virtual void OnUpdate(float deltaTime) { }

    /// <summary>
    /// Dispose(bool disposing)按照约定执行所有资源清理工作。
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed) return;
        if (disposing)
        {
            // When disposing is false, only the disposed flag is set.
            if(!isDeleted) Delete();
        }
        _isDisposed = true;
    }

    void IDisposable.Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected IScript script { get { return _script; } }
    private IScript _script;

    /// <summary>
    /// Write-only: assigning a path asks the script system to create the script into _script.
    /// </summary>
    protected string scriptPath { set { Global.__ScriptSys__.CreateScript(value, ref _script); } }
}
