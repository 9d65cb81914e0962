/*
 * Makes T a lazily created singleton that survives scene loads, built on MonoEntity's lifecycle.
 * The first instance to wake claims _inst; if none exists, Inst asks CLR.__Creator__ for one. The
 * static Init queues callbacks that OnInit fires once, and Reset and OnDestroy undo the inited
 * flag and the instance slot.
 */
using UnityEngine;
using PrineTia;

/// <summary>
/// MonoBehaviour单例父类：场景中只保留第一个实例，不随场景切换销毁；
/// 未创建时通过CLR类型创建器按Unity方式创建
/// </summary>
public abstract class MonoInstance<T> : MonoEntity where T : MonoInstance<T>
{
    public static readonly string __CNAME__ = typeof(T).FullName;

    private static T _inst;

    /// <summary>
    /// 初始化完成后回调(只回调一次)
    /// </summary>
    private static CAction G_Inited_Call;

    private bool _inited;

    protected MonoInstance()
    {
        enableUpdate = true;
    }

    /// <summary>
    /// 唯一对外界提供的获取本类实例的静态方法接口
    /// </summary>
    public static T Inst
    {
        get
        {
            if (_inst == null && CLR.__Creator__ != null)
            {
                _inst = CLR.__Creator__.Create<T>();
            }
            return _inst;
        }
    }

    /// <summary>
    /// 实例初始化完成(OnInit执行过)后回调；已完成时立即回调
    /// </summary>
    public static void Init(CAction call)
    {
        // Reading Inst may create the instance, so registering a callback can itself start the
        // singleton.
        var inst = Inst;
        if (inst != null && inst._inited)
        {
            if (call != null) call();
            return;
        }
        G_Inited_Call += call;
    }

    protected override void Awake()
    {
        // Later instances still initialise, but they are not kept across scene loads and never
        // become Inst.
        if (_inst == null) _inst = (T)this;
        if (_inst == this) DontDestroyOnLoad(gameObject);
        base.Awake();
    }

    protected override void OnInit()
    {
        base.OnInit();
        _inited = true;
        if (G_Inited_Call != null)
        {
            // Cleared before the call, so each queued callback fires once; after a Reset, only
            // callbacks added later wait for the next OnInit.
            var f = G_Inited_Call;
            G_Inited_Call = null;
            f();
        }
    }

    public override void Reset()
    {
        _inited = false;
        base.Reset();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (_inst == this) _inst = null;
    }
}
