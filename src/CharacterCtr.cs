/*
 * Drives one battle character. ResetData must run first: it stores the grid position, the cutscene
 * position and the rest rotation that Reset, ResetRotation, the move tweens and the entry moves
 * use, and it fills the body anchor nodes. Animation calls go through the CharacterBasicInfo on
 * the same object, which is looked up lazily, while movement and turning are DOTween tweens on the
 * transform. The single turning tween is kept in mResetRotationTweener and is killed before any
 * new turn or reset. Dead and Freeze keep flags, so a repeated death or freeze is ignored.
 */
using DG.Tweening;
using LuaInterface;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 角色控制中心
/// </summary>
public class CharacterCtr : MonoBehaviour
{
    private const float RESET_ROTATION_TIME = 0.2f;//转向时间
    private const float CUTSCENES_MOVE_TIME = 1.8f;//剧情移动时间
    private const float ENTER_MOVE_TIME = 1f;//准备进场时间
    private CharacterBasicInfo mBasicInfo;
    private string mId;
    private bool isResetRotation;
    private Tweener mResetRotationTweener;
    private Vector3 gridPos;//在战斗场景中的原始位置
    private Vector3 cutscenesGridPos;//剧情的原始位置
    private CharacterState mState;
    /// <summary>
    /// Rest rotation set by InitPos; ResetRotation turns back to its Y and Reset snaps to it.
    /// </summary>
    private Quaternion mQuat = Quaternion.identity;
    private bool isFrozen;//冰冻
    private Transform[] nodes = new Transform[7];//0-头部,1-中心,2-底部,3-左手,4-右手,5-左脚,6-右脚
    //死亡颜色
    private static readonly Color originColor = new Color(168f / 255, 168f / 255, 168f / 255, 1);
    //冰冻颜色
    private static readonly Color freezeColor = new Color(102f / 255, 209f / 255, 248f / 255, 1);

    /// <summary>
    /// Looks the component up only while the cache is null and logs an error if the object lacks
    /// one. On each access it points the component's characterCtr back at this controller.
    /// </summary>
    private CharacterBasicInfo basicInfo
    {
        get
        {
            if (mBasicInfo == null)
            {
                mBasicInfo = gameObject.GetComponent<CharacterBasicInfo>();
            }
            if (mBasicInfo == null)
            {
                Debug.LogError("通知美术同学 " + gameObject.name + "没有add CharacterBasicInfo");
            }
            else
            {
                mBasicInfo.characterCtr = this;
            }
            return mBasicInfo;
        }
    }

    private Renderer[] renderers
    {
        get
        {
            return basicInfo.renderers;
        }
    }

    public Quaternion quat
    {
        get
        {
            return mQuat;
        }
    }

    public CharacterState state
    {
        get
        {
            return mState;
        }
    }

    public string id
    {
        get
        {
            return mId;
        }
    }

    private void Start()
    {
        InitAnimation();
    }

    /// <summary>
    /// Runs on each activation, before Start on the first one, and fills the basicInfo cache that
    /// InitAnimation later reads directly.
    /// </summary>
    private void OnEnable()
    {
        basicInfo.Reset();
        basicInfo.PlayIdle();
    }

    /// <summary>
    /// 重置所有数据
    /// </summary>
    public void ResetData(string id, float x, float y, float z, float orientationX, float orientationY, float orientationZ)
    {
        mId = id;
        gridPos = new Vector3(x, y, z);
        // The cutscene target is the grid position moved 70 units along x; CutscenesMove tweens
        // there.
        cutscenesGridPos = new Vector3(x + 70, y, z);
        // Enables ResetRotation, which returns early until this has run.
        isResetRotation = true;
        mState = CharacterState.Idle;
        this.name = id.ToString();
        // Nodes must be filled before GetNodePosition, GetNodeTransform or a bar update reads
        // them.
        InitNode();
        InitPos(orientationX, orientationY, orientationZ);
    }

    /// <summary>
    /// 初始化角色位置
    /// </summary>
    private void InitPos(float orientationX, float orientationY, float orientationZ)
    {
        StopResetRotationTweener();
        mQuat = Quaternion.identity;
        // The rest rotation is built from Euler angles in degrees, e.g. (0, 180, 0) turns the
        // character half round about Y.
        mQuat = Quaternion.Euler(new Vector3(orientationX, orientationY, orientationZ));
        // The grid position is applied in world space, while the rotation is applied as local.
        transform.position = gridPos;
        transform.localRotation = mQuat;
        Vector3 pos = transform.localPosition;
        Quaternion angle = transform.localRotation;
        transform.localPosition = pos;
        transform.localRotation = angle;
    }

    /// <summary>
    /// 初始化身体上的挂点
    /// </summary>
    private void InitNode()
    {
        nodes[0] = basicInfo.top.transform;
        nodes[1] = basicInfo.center.transform;
        nodes[2] = basicInfo.buttom.transform;
        nodes[3] = basicInfo.lHand.transform;
        nodes[4] = basicInfo.rHand.transform;
        nodes[5] = basicInfo.lFoot.transform;
        nodes[6] = basicInfo.rFoot.transform;
    }


    /// <summary>
    /// 获取挂点对象，如果没有初始化或者索引下标大于长度则返回0,0,0,的Position 0-头部,1-中心,2-底部,3-左手,4-右手,5-左脚,6-右脚
    /// </summary>
    /// <returns></returns>
    public Vector3 GetNodePosition(int index)
    {
        // Only the upper bound is checked: indices 7 and above give the zero vector.
        if (nodes.Length > index)
        {
            return nodes[index].position;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Same bound as GetNodePosition, with null for indices past the seven nodes; UIBarBase asks
    /// for node 0, the head.
    /// </summary>
    public Transform GetNodeTransform(int index)
    {
        if (nodes.Length > index)
        {
            return nodes[index];
        }
        return null;
    }

    private void InitAnimation()
    {
        mState = CharacterState.Idle;
        // ClampForever holds the hit clip on its last frame instead of looping it.
        mBasicInfo.SetWrapMode("hit", WrapMode.ClampForever);
        mBasicInfo.Reset();
        mBasicInfo.PlayIdle();
    }

    /// <summary>
    /// 位置矫正
    /// </summary>
    /// <param name="target"></param>
    public void RotationByTarget(Component target)
    {
        // Faces the target including any height difference, so a target above or below tilts the
        // character.
        Vector3 forward = target.transform.position - transform.position;
        Quaternion newRotation = Quaternion.LookRotation(forward, Vector3.up);
        transform.rotation = newRotation;
    }

    /// <summary>
    /// 转身 带动画
    /// </summary>
    public void Reverse()
    {
        // Adds 180 degrees to Y over the turn time, e.g. 30 becomes 210. A turn still running is
        // stopped first so two tweens don't fight over the rotation.
        StopResetRotationTweener();
        float currentY = transform.localRotation.eulerAngles.y;
        // The value is not wrapped, so the tween may run past 360, e.g. from 270 to 450.
        float desY = transform.localRotation.eulerAngles.y + 180;
        mResetRotationTweener = DOTween.To(delegate (float value)
        {
            // The tween may outlive the object; a destroyed transform compares equal to null in
            // Unity, so the callback then does nothing.
            if (transform != null)
            {
                Quaternion rotation = transform.localRotation;
                rotation.eulerAngles = new Vector3(transform.localRotation.eulerAngles.x, value, transform.localRotation.eulerAngles.z);
                transform.localRotation = rotation;
            }
        }, currentY, desY, RESET_ROTATION_TIME);
    }

    /// <summary>
    /// 转向 带动画
    /// </summary>
    public void ResetRotation()
    {
        // False until ResetData runs.
        if (!isResetRotation)
        {
            return;
        }
        StopResetRotationTweener();
        // Pitch and roll are sampled once here and held for the whole turn.
        float x = transform.localRotation.eulerAngles.x;
        float currentY = transform.localRotation.eulerAngles.y;
        float z = transform.localRotation.eulerAngles.z;
        float resetY = mQuat.eulerAngles.y;
        if (Mathf.Abs(currentY - resetY) > 180)
        {
            if (currentY > resetY)
            {
                // Example: current 300 and rest 10. Starting from -60 turns the character 70
                // degrees forward rather than 290 back.
                currentY = currentY - 360;
            }
            else if (resetY > currentY)
            {
                // Example: current 10 and rest 300. Starting from 370 turns the character 70
                // degrees back rather than 290 forward.
                currentY = 360 + currentY;
            }
        }

        mResetRotationTweener = DOTween.To(delegate (float value)
        {
            if (transform != null)
            {
                Quaternion rotation = transform.localRotation;
                rotation.eulerAngles = new Vector3(x, value, z);
                transform.localRotation = rotation;
            }
        }, currentY, resetY, RESET_ROTATION_TIME);
    }

    private void StopResetRotationTweener()
    {
        if (mResetRotationTweener != null)
        {
            // Kill(false) stops the turn where it is instead of jumping to its end value.
            mResetRotationTweener.Kill(false);
        }
    }

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="animationName">动画名称</param>
    public void PlayAnimation(string animationName, bool isNeedPlayIdle = true)
    {
        basicInfo.PlayAnimation(animationName, isNeedPlayIdle);
    }

    /// <summary>
    /// 播放站立
    /// </summary>
    public void PlayIdle()
    {
        basicInfo.PlayIdle();
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
        basicInfo.PauseAnimation();
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void Resume()
    {
        basicInfo.ResumeAnimation();
    }

    /// <summary>
    /// 复位
    /// </summary>
    public void Reset()
    {
        // Finishes tweens on this transform, and stops the turn tween that has no target, before
        // overwriting its position and rotation, so none keeps moving it afterwards.
        transform.DOKill(true);
        StopResetRotationTweener();
        transform.rotation = mQuat;
        transform.position = gridPos;
        // A dead character keeps its pose; only a living one returns to idle.
        if(state != CharacterState.Dead)
        {
            PlayIdle();
        }
    }

    /// <summary>
    /// 启用关闭角色的其他效果
    /// </summary>
    /// <param name="isEnable"></param>
    public void EnabledOtherEffect(bool isEnable)
    {
        for (int i = 0; i < mBasicInfo.otherEffect.Length; i++)
        {
            C2S.SetActive(mBasicInfo.otherEffect[i], isEnable);
        }
    }

    /// <summary>
    /// 打断
    /// </summary>
    /// <param name="isBehit"></param>
    public void Interrupt(bool isBehit)
    {
        // Jumps every running tween on this transform, such as a Move, to its end; the turn tween
        // has no target and is not affected by this call.
        transform.DOComplete();
        // A character being hit keeps its facing and its current animation; otherwise it turns
        // back to rest and its animation is interrupted.
        if (!isBehit)
        {
            ResetRotation();
            basicInfo.Interrupt();
        }
    }

    /// <summary>
    /// 暂停
    /// </summary>
    public void Stun(bool enabled,bool isPlayIdle = true)
    {
        // Enabling pauses the animation in place; disabling resumes it and, unless told not to,
        // switches to casual.
        if (enabled)
        {
            basicInfo.PauseAnimation();
        }
        else
        {
            basicInfo.ResumeAnimation();
            if (isPlayIdle)
            {
                basicInfo.PlayAnimation("casual");
            }
        }
    }

    /// <summary>
    /// 踩雷冰冻
    /// </summary>
    public void Freeze(bool enabled,bool playIdle = true)
    {
        if (enabled)
        {
            // A second freeze returns early so the animation is not paused twice; unfreezing
            // always goes through.
            if (isFrozen)
            {
                return;
            }
            else
            {
                isFrozen = true;
            }
        }
        else
        {
            isFrozen = false;
        }
       
        Stun(enabled, playIdle);

    }

    /// <summary>
    /// Writes the same color to each renderer through ShaderMgr's shared property block under the
    /// _Color ID.
    /// </summary>
    private void SetRenderersColor(Color color)
    {
        for (int i = 0; i < renderers.Length; i++)
        {
            ShaderMgr.SetColor(renderers[i], ShaderPID.Color, color);
        }
    }

    /// <summary>
    /// 清除状态
    /// </summary>
    public void ClearState()
    {
        // Unfreezes without switching to casual, so the resumed animation continues.
        Freeze(false,false);
    }

    public void SetLightDirection(Vector4 value)
    {
        // Reads the cache directly, so nothing happens before basicInfo has been accessed once.
        if(mBasicInfo==null)
        {
            return;
        }
        mBasicInfo.SetLightDirection(value);
    }
    /// <summary>
    /// 死亡
    /// </summary>
    public void Dead(int isPlayAnim)
    {
        // A second call returns here, so the death animation is not restarted; ResetData and
        // InitAnimation set the state back to Idle.
        if (mState == CharacterState.Dead)
            return;
        mState = CharacterState.Dead;
        // Finishes any running move first, so the character dies at its destination.
        transform.DOComplete();
        // An inactive object cannot start coroutines, and any value but 1 skips the animation
        // while still marking death.
        if (gameObject.activeSelf && isPlayAnim == 1)
        {
            StartCoroutine(DeadEnd());
        }
    }

    private IEnumerator DeadEnd()
    {
        // Waits for basicInfo's dead coroutine, passing 0.5 and an empty completion callback.
        yield return StartCoroutine(basicInfo.PlayDead(0.5f, () =>
        {
        }));
    }

    /// <summary>
    /// 清除角色相关的状态
    /// </summary>
    public void DestroyAll()
    {
        // Only clears the frozen flag; it does not resume a paused animation.
        isFrozen = false;
    }

    /// <summary>
    /// 玩家在大地图上的移动速度
    /// </summary>
    /// <param name="speed"></param>
    public void SetPlayerSpeed(float speed)
    {
        basicInfo.SetSpeed(speed);
    }

    public void ResetPlayerSpeed()
    {
        // A speed of 1 restores normal playback speed.
        basicInfo.SetSpeed(1);
    }

    /// <summary>
    /// 移动到目标点
    /// </summary>
    public void Move(float x, float y, float z, float moveTime, LuaFunction fun)
    {
        Vector3 targetPos = new Vector3(x, y, z);
        // Linear ease keeps the speed constant over moveTime seconds; the tween is not stored, so
        // only DOKill or DOComplete on the transform stops it early.
        Tween moveTween = transform.DOMove(targetPos, moveTime);
        moveTween.SetEase(Ease.Linear);
        // The Lua function runs when the tween completes, which includes being completed by
        // Reset's DOKill(true), Interrupt or Dead.
        moveTween.OnComplete(delegate ()
        {
            fun.Call();
        });
    }

    /// <summary>
    /// 移动到目标点无回调
    /// </summary>
    public void Move(float x, float y, float z, float moveTime)
    {
        Vector3 targetPos = new Vector3(x, y, z);
        Tween moveTween = transform.DOMove(targetPos, moveTime);
        moveTween.SetEase(Ease.Linear);
    }

    /// <summary>
    /// 剧情模式移动到目标中
    /// </summary>
    public void CutscenesMove()
    {
        // Takes CUTSCENES_MOVE_TIME seconds to reach the point 70 units along x from the grid
        // position.
        Tween moveTween = transform.DOMove(cutscenesGridPos, CUTSCENES_MOVE_TIME);
        moveTween.SetEase(Ease.Linear);
    }

    /// <summary>
    /// 剧情模式移动到目标中
    /// </summary>
    public void CutscenesMove(LuaFunction fun)
    {
        Tween moveTween = transform.DOMove(cutscenesGridPos, CUTSCENES_MOVE_TIME);
        moveTween.SetEase(Ease.Linear);
        moveTween.OnComplete(delegate ()
        {
            fun.Call();
        });
    }

    /// <summary>
    /// 准备进场时，移动到初始化位置
    /// </summary>
    public void ReadyToEnterPos(int value)
    {
        // Offsets the start along x only, e.g. a value of -5 with a grid x of 2 gives x = -3;
        // EnterMove then walks back to the grid position.
        transform.position = gridPos + new Vector3(value, 0, 0);
    }

    /// <summary>
    /// 移动到进场的初始位置
    /// </summary>
    public void EnterMove()
    {
        Tween moveTween = transform.DOMove(gridPos, ENTER_MOVE_TIME);
        moveTween.SetEase(Ease.Linear);
        // Switches to casual on arrival.
        moveTween.OnComplete(delegate ()
        {
            basicInfo.PlayAnimation("casual");
        });
    }

    /// <summary>
    /// 移动到进场的初始位置
    /// </summary>
    public void EnterMove(LuaFunction fun)
    {
        Tween moveTween = transform.DOMove(gridPos, ENTER_MOVE_TIME);
        moveTween.SetEase(Ease.Linear);
        moveTween.OnComplete(delegate ()
        {
            basicInfo.PlayAnimation("casual");
            // The callback is optional in this overload.
            if (fun != null)
            {
                fun.Call();
            }
        });
    }
}
