/*
 * Shows the listed objects one after another, each once its delay has passed since the component
 * was enabled in play mode. FightEffectCtr pauses the clock through isRuning.
 */
using UnityEngine;

/// <summary>
/// 延迟播放物体(用于UnitEffect)
/// </summary>
[DisallowMultipleComponent]
[ExecuteInEditMode]
public class UIDelayPlayer : MonoBehaviour
{
    [SerializeField]
    private DelayData[] delayData = null;
    private int currentIndex = 0;
    private float runningTime = 0;
    private bool mIsRuning = true;


    public DelayData[] delayDataList
    {
        get
        {
            return delayData;
        }
    }

    public bool isRuning
    {
        set { mIsRuning = value; }
    }

    private void OnEnable()
    {
        if (Application.isPlaying)
        {
            currentIndex = 0;
            runningTime = 0;

            // Every target is hidden on enable, so the sequence starts from nothing.
            for (var i = 0; i < delayData.Length; i++)
            {
                delayData[i].targetObject.SetActive(false);
            }
        }
    }

    private void Update()
    {
        if (delayData == null || currentIndex >= delayData.Length || !mIsRuning)
            return;
        runningTime += Time.deltaTime;
        // Stops at the first entry not yet due, so entries must be in ascending delay order; e.g.
        // with delays 0.1 and 0.5, only the first shows at 0.3 seconds. Several due entries can
        // appear in one frame.
        while (currentIndex < delayData.Length && delayData[currentIndex].delayTime < runningTime)
        {
            delayData[currentIndex].targetObject.SetActive(true);
            currentIndex++;
        }
    }
}
