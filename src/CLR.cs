/*
 * Builds one TypeCreator in the static constructor and uses it to create the shared log and loop
 * services, exposing all three plus an increasing id counter through static properties. If
 * construction throws, only the exception message goes to Unity's log, and any field not yet
 * assigned keeps its default of null.
 */
using System;
using System.Threading;
using UnityEngine;
using PrineTia;

/// <summary>
/// CLR项目公共库。使用CLR公共库必须保证以下几点：
/// 1、IScript必须实现IScript父接口，且需要方法名一致；
/// 2、类型注册要靠近但不绑定业务代码，以便类型替换及使用注解属性注册。
/// 即尽量复用C#的xbean及CLR.cs的数据部分代码，以便脚本替换；
/// 3、Unity主工程需要使用Loop管理器来调用Entity类里面的OnUpdate方法，否则不更新。
/// </summary>
public static class CLR
{
    public enum CLREnum
    {
        Mono,
        CS,
        Script
    }

    static CLR()
    {
        try
        {
            _creator = new TypeCreator();
            _log = _creator.Create<ILog>();
            _loop = _creator.Create<ILoop>();
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Message);
        }
    }

    /// <summary>
    /// Shared by every caller. Interlocked.Increment makes concurrent reads return distinct values,
    /// and the first read returns 1.
    /// </summary>
    private static long _index;
    /// <summary>
    /// 创建一个有序递增顺序编号
    /// </summary>
    public static long __Index__ {get { return Interlocked.Increment(ref _index); }}

    private static readonly TypeCreator _creator;
    /// <summary>
    /// 类型创建器
    /// </summary>
    public static TypeCreator __Creator__ { get { return _creator; } }

    private static readonly ILoop _loop;
    /// <summary>
    /// C#循环调用器
    /// </summary>
    public static ILoop __Loop__ { get { return _loop; } }

    private static readonly ILog _log;
    /// <summary>
    /// 日志接口
    /// </summary>
    public static ILog __Log__ { get { return _log; } }
}
