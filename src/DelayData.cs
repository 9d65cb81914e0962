/*
 * Plain serializable pair of a scene object and a delay in seconds.
 */
using System;
using UnityEngine;

/// <summary>
/// 延迟播放数据：目标对象在延迟时间(秒)后显示
/// </summary>
[Serializable]
public class DelayData
{
    public GameObject targetObject;

    public float delayTime;
}
