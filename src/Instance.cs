/*
 * Lets a subclass T mark itself a singleton with SingletonAttribute. The static constructor reads
 * the attribute once per T, picks its id and name, and binds T in the type creator, as a singleton
 * when marked. The first constructed T, or subclass if override is allowed, is stored under a
 * lock, and Inst returns it or asks the creator for a new one. OnInit runs a one-shot callback.
 */
using System;
using System.Reflection;
using PrineTia;

/// <summary>
/// 单例属性——作用于单例类上。对象池依赖此属性
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class SingletonAttribute : Attribute
{
    /// <summary>
    /// 是否可以覆盖之前注册过的单例类
    /// </summary>
    public bool canoverride = false;

    /// <summary>
    /// CLR中用恒定常量标识该类型
    /// </summary>
    public long cid = 0;

    /// <summary>
    /// CLR中用恒定字符串标识该类型
    /// </summary>
    public string clrname = null;
}

/// <summary>
/// 单例类父类。确保每个继承单例类型的线程安全。
/// 单例模式确保每个单例类在线程并发及非并发状态下有且只有最唯一一个对象存在。
/// </summary>
public abstract class Instance<T> : Entity where T : Instance<T>
{
    #region 枚举常量定义区

    public static readonly bool __IS_SINGLETON__;

    public static readonly long __CID__;

    public static readonly string __CNAME__;

    private static readonly bool __OVERRIDE__;
    #endregion 枚举常量定义区

    #region 属性字段定义区

    private static readonly object _lock = new object();
    private static T _inst;
    #endregion 属性字段定义区

    #region 静态构造方法

    static Instance()
    {
        var type = typeof(T);
        // Defaults are the type's hash code and full name; attribute values replace them only when
        // non-zero or non-null.
        __CID__ = type.GetHashCode();
        __CNAME__ = type.FullName;

        var atts = type.GetCustomAttributes(typeof(SingletonAttribute), true) as SingletonAttribute[];
        if (atts != null && atts.Length > 0)
        {
            var att = atts[0];
            __IS_SINGLETON__ = true;
            __OVERRIDE__ = att.canoverride;
            __CID__ = att.cid == 0 ? __CID__ : att.cid;
            __CNAME__ = att.clrname == null ? __CNAME__ : att.clrname;
        }

        // Binds IRelease, named by T, to T; marked types are bound as singletons.
        var item = CLR.__Creator__.Bind<IRelease>().Name<T>().To<T>();
        if (__IS_SINGLETON__) item.ToSingleton();
    }

    #endregion

    #region 构造方法

    protected Instance()
    {
        if (__IS_SINGLETON__)
        {
            if (_inst == null)
            {
                // Without canoverride, only an exact T, not a subclass of it, becomes the stored
                // instance.
                if (__OVERRIDE__ || typeof(T) == GetType())
                {
                    lock (_lock)
                    {
                        // Checked again inside the lock so that two threads constructing at once
                        // store only the first.
                        if (_inst == null) {
                            _inst = (T)(this); // This 一定是继承自单例父类的类别，故强制类型转换 this 为 T ，不会报错
                        }
                    }
                }
            }
            // Singletons register OnUpdate with the loop when Init runs.
            enableUpdate = true;
        }
    }
    #endregion 构造方法

    #region 方法接口区
    protected static CAction G_Inited_Call { private get; set; }
    #endregion 方法接口区

    #region 方法定义区

    /// <summary>
    /// 唯一对外界提供的获取本类实例的静态方法接口
    /// </summary>
    public static T Inst { get
        {
            // For non-singletons, every read creates a new object and overwrites _inst.
            if (_inst == null || !__IS_SINGLETON__) // 关键点——父类初始化时如果不是单例则无 _inst 对象！
            {
                if (CLR.__Creator__ != null)
                {
                    _inst = CLR.__Creator__.Create<T>();
                }
            }
            return _inst;
        } }

    /// <summary>
    /// 初始化方法
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        if (G_Inited_Call != null)
        {
            var f = G_Inited_Call;
            G_Inited_Call = null;
            f();
        }
    }

    #endregion 方法定义区
}
