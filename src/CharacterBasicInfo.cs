/*
 * Drives one character's legacy Animation component and sets a light direction on its renderers.
 * The Animation is looked up in the children on first use and cached, and the methods that use it
 * skip their work when it is missing or lacks the named clip. The requested speed is kept in
 * mSpeed and reapplied to every animation state by Reset, ResumeAnimation and SetSpeed.
 * PauseAnimation sets every state's speed to 0 and raises mPaused, so a SetSpeed call during a
 * pause only stores the value. PlayAnimation schedules PlayIdle with Invoke after a non-idle clip,
 * and PlayAnimation, Interrupt and PlayDead cancel any pending PlayIdle first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 角色基础信息：美术在预设上挂载，记录渲染器、七个挂点及其他特效，
/// 并通过Animation组件控制角色动作
/// </summary>
public class CharacterBasicInfo : MonoBehaviour
{
    public const string C_IDLE = "idle";
    public const string C_DEAD = "dead";

    public Renderer[] renderers;

    public GameObject top;
    public GameObject center;
    public GameObject buttom;
    public GameObject lHand;
    public GameObject rHand;
    public GameObject lFoot;
    public GameObject rFoot;

    /// <summary>
    /// 其他特效(冻结、眩晕等)，由角色控制器统一开关
    /// </summary>
    public GameObject[] otherEffect;

    [HideInInspector]
    public CharacterCtr characterCtr;

    private static readonly int LightDir = Shader.PropertyToID("_LightDir");

    private Animation mAnimation;
    private MaterialPropertyBlock mMaterialPB;
    /// <summary>
    /// Last requested speed, kept while paused so that ResumeAnimation and Reset can restore it; it
    /// starts at normal speed 1.
    /// </summary>
    private float mSpeed = 1;
    private bool mPaused;

    private Animation anim
    {
        get
        {
            if (mAnimation == null)
            {
                // A null result is not remembered, so each later access searches again until an
                // Animation exists.
                mAnimation = GetComponentInChildren<Animation>();
            }
            return mAnimation;
        }
    }

    /// <summary>
    /// 重置到初始状态：停止所有动作，恢复速度
    /// </summary>
    public void Reset()
    {
        mPaused = false;
        if (anim == null) return;
        anim.Stop();
        SetSpeed(mSpeed);
    }

    public void PlayIdle()
    {
        if (anim == null || anim[C_IDLE] == null) return;
        anim[C_IDLE].wrapMode = WrapMode.Loop;
        anim.CrossFade(C_IDLE);
    }

    /// <summary>
    /// 播放动作，播放完后按需回到站立
    /// </summary>
    public void PlayAnimation(string animationName, bool isNeedPlayIdle = true)
    {
        if (anim == null || anim[animationName] == null) return;
        CancelInvoke("PlayIdle");
        anim.Stop();
        anim.Play(animationName);
        if (isNeedPlayIdle && animationName != C_IDLE)
        {
            // The wait is the clip length divided by the speed: a 2 s clip at speed 0.5 returns to
            // idle after 4 s. Speeds below 0.01, zero and negatives included, count as 0.01, which
            // avoids dividing by zero.
            Invoke("PlayIdle", anim[animationName].length / Mathf.Max(mSpeed, 0.01f));
        }
    }

    public void PauseAnimation()
    {
        if (mPaused || anim == null) return;
        mPaused = true;
        foreach (AnimationState state in anim)
        {
            state.speed = 0;
        }
    }

    public void ResumeAnimation()
    {
        if (!mPaused) return;
        mPaused = false;
        SetSpeed(mSpeed);
    }

    /// <summary>
    /// 打断当前动作，回到站立
    /// </summary>
    public void Interrupt()
    {
        CancelInvoke("PlayIdle");
        PlayIdle();
    }

    public void SetWrapMode(string animationName, WrapMode mode)
    {
        if (anim == null || anim[animationName] == null) return;
        anim[animationName].wrapMode = mode;
    }

    public void SetLightDirection(Vector4 direction)
    {
        if (renderers == null) return;
        if (mMaterialPB == null) mMaterialPB = new MaterialPropertyBlock();
        for (int i = 0; i < renderers.Length; i++)
        {
            if (renderers[i] == null) continue;
            // Reading the renderer's current block first keeps its other per-renderer values, and
            // only _LightDir is replaced; one block object is reused across all renderers.
            renderers[i].GetPropertyBlock(mMaterialPB);
            mMaterialPB.SetVector(LightDir, direction);
            renderers[i].SetPropertyBlock(mMaterialPB);
        }
    }

    public void SetSpeed(float speed)
    {
        mSpeed = speed;
        if (anim == null || mPaused) return;
        foreach (AnimationState state in anim)
        {
            state.speed = speed;
        }
    }

    /// <summary>
    /// 播放死亡动作并停在最后一帧，等待动作时长加上delay秒后回调
    /// </summary>
    public IEnumerator PlayDead(float delay, CAction call)
    {
        CancelInvoke("PlayIdle");
        float wait = delay;
        if (anim != null && anim[C_DEAD] != null)
        {
            anim[C_DEAD].wrapMode = WrapMode.ClampForever;
            anim.Stop();
            anim.Play(C_DEAD);
            // With ClampForever the last frame stays. A delay of 1 and a 1.5 s clip at speed 1
            // give a 2.5 s wait before call runs; without a death clip only the delay is waited.
            wait += anim[C_DEAD].length / Mathf.Max(mSpeed, 0.01f);
        }
        yield return new WaitForSeconds(wait);
        if (call != null) call();
    }
}
