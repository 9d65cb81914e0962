/*
 * Drives per-frame callbacks from one multicast delegate. AddUpdate and RemoveUpdate edit that
 * delegate, and OnUpdate invokes it with Time.deltaTime once the object is initialized and not
 * deleted.
 */
using System;
using UnityEngine;
using PrineTia;

/// <summary>
/// 生命周期驱动
/// </summary>
[InjectFlag(key = typeof(ILoop), isSingleton = true)]
public class Loop : Instance<Loop>, ILoop
{
    /// <summary>
    /// A multicast delegate holding every registered update callback.
    /// </summary>
    private CAction<float> _updates;

    protected Loop()
    {
        enableUpdate = false;
        Init();
    }

    /// <summary>
    /// 添加Update事件
    /// </summary>
    /// <param name="update"></param>
    public void AddUpdate(CAction<float> update)
    {
        // Removing before adding keeps each callback registered at most once, so it runs once per
        // frame.
        _updates -= update;
        _updates += update;
    }

    /// <summary>
    /// 心跳
    /// </summary>
    public void OnUpdate()
    {
        if (isDeleted || !isInit) return;
        try
        {
            // An exception stops the rest of the multicast list for that frame. The catch logs it,
            // and later callbacks wait until the next call.
            if (null != _updates)
                _updates(Time.deltaTime);
        }
        catch (Exception e)
        {
            log.Exception(e);
        }
    }

    /// <summary>
    /// 移除Update事件
    /// </summary>
    /// <param name="update"></param>
    public void RemoveUpdate(CAction<float> update)
    {
        _updates -= update;
    }
}
