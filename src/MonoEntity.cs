/*
 * Gives a MonoBehaviour a guarded lifecycle: Awake runs Init and OnDestroy runs Delete, and the
 * isInit and isDeleted flags turn repeated calls into no-ops. Init stores its arguments,
 * initialises the attached script, calls OnInit (which passes those arguments on to the script)
 * and, when enableUpdate is set, subscribes OnUpdate to CLR.__Loop__. Delete runs Reset, which
 * clears isInit and unsubscribes OnUpdate, and then OnDelete.
 */
using UnityEngine;
using PrineTia;

/// <summary>
/// MonoBehaviour一侧的实体类型：与Entity相同的初始化、删除、更新及脚本绑定流程，
/// Awake时初始化，OnDestroy时删除
/// </summary>
public class MonoEntity : MonoBehaviour, IRelease
{
    public MonoEntity()
    {
        uid = CLR.__Index__;
    }

    public static ILog log { get { return CLR.__Log__; } }

    /// <summary>
    /// 公共唯一编号
    /// </summary>
    public long uid { get; private set; }

    /// <summary>
    /// 是否已初始化
    /// </summary>
    public bool isInit { get; protected set; }

    /// <summary>
    /// 是否已删除
    /// </summary>
    public bool isDeleted { get; protected set; }

    /// <summary>
    /// Only Init reads this, so it must be set before Awake, for example in a constructor; later
    /// changes wait for the next Init.
    /// </summary>
    protected bool enableUpdate { private get; set; }

    protected object[] _initArgs;

    protected virtual void Awake()
    {
        Init();
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
        Delete();
    }

    /// <summary>
    /// 初始化入口
    /// </summary>
    public void Init(params object[] args)
    {
        if (isInit) return;

        _initArgs = args;
        isInit = true;
        // Cleared so that an entity deleted and then initialised again can be deleted a second
        // time.
        isDeleted = false;

        if (script != null && !script.isInit)
            script.Init();

        OnInit();

        if (enableUpdate) CLR.__Loop__.AddUpdate(OnUpdate);
    }

    /// <summary>
    /// 重置方法
    /// </summary>
    public virtual void Reset()
    {
        isInit = false;
        if (CLR.__Loop__ != null) CLR.__Loop__.RemoveUpdate(OnUpdate);
        script.CallEx("Reset");
    }

    /// <summary>
    /// 删除入口
    /// </summary>
    public void Delete()
    {
        if (isDeleted) return;
        isDeleted = true;

        Reset();
        OnDelete();
    }

    protected virtual void OnInit()
    {
        log.Info(GetType().FullName + " init......");
        script.CallEx("OnInit", _initArgs);
    }

    protected virtual void OnDelete()
    {
        script.CallEx("OnDelete");
    }

    protected virtual void OnUpdate(float deltaTime) { }

    protected IScript script { get { return _script; } }
    private IScript _script;

    /// <summary>
    /// Write-only: assigning a path has Global.__ScriptSys__ fill _script through the ref
    /// parameter.
    /// </summary>
    protected string scriptPath { set { Global.__ScriptSys__.CreateScript(value, ref _script); } }
}
