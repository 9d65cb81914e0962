/*
 * Moves effect objects in the battle scene through one instance that registers itself in Awake, so
 * outside that scene Instance logs an error and returns null. MoveEffect converts the duration
 * from milliseconds and, by effect type, picks either a straight DOMove to the target plus an
 * offset or an arced DOPath through sampled Bezier points.
 */
using UnityEngine;
using DG.Tweening;

public class EffectMoveMgr : MonoBehaviour
{
    private static EffectMoveMgr instance = null;
    public static EffectMoveMgr Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.LogError("非战斗场景不可使用");
            }
            return instance;
        }
    }

    /// <summary>
    /// Number of path points; with a step of 0.1 the last sample lands at t = 1.
    /// </summary>
    private const int CURVE_MOVE_POINT_COUNT = 10; 

    void Awake()
    {
        instance = this;
    }

    /**直线移动
      * tragetPos 位置（绝对）
      */
    private void LinearMove(Transform effect, Vector3 tragetPos, Vector3 endPosition, float duration)
    {
        // The end offset is added to the target, e.g. target (5,0,0) with offset (0,1,0) lands at
        // (5,1,0).
        Vector3 pointB = tragetPos + endPosition;
        effect.DOMove(pointB, duration);
    }
    /**曲线移动
     * tragetPos 位置（绝对）
     */
    private void CurveMove(Transform effect, Vector3 targetPos, Vector3 endPos, float duration, float bulletHeight)
    {
        Vector3[] path = new Vector3[CURVE_MOVE_POINT_COUNT];
        Vector3 pB = targetPos + endPos;//攻击目标地面点
        // The control point sits halfway between the start and the landing point, lifted by
        // bulletHeight. At t = 0.5 the arc reaches half that height, e.g. 2 for a height of 4.
        Vector3 pControl = (effect.position + pB) / 2;//控制点为2
        pControl.y += bulletHeight;//控制点为2 高度

        float sumPoint = 0.1f;    
        for (int i = 0; i < CURVE_MOVE_POINT_COUNT; i++)
        {
            // Samples t = 0.1 to 1.0, skipping t = 0 (the current position) and ending exactly on
            // the landing point.
            float pointT = (i + 1) * sumPoint;
            path[i] = BezierUtils.CalculateQuadraticBezierPoint(pointT, effect.position, pControl, pB);
        }
        effect.DOPath(path, duration, PathType.Linear, PathMode.Full3D, CURVE_MOVE_POINT_COUNT).SetEase(Ease.Linear).SetLookAt(-1);
    }
    /**移动
     * effect 特效
     * effectType 类型
     * tragetPos 目标位置
     * bulletHeight 弹道高度 无传0
     * 其他数据类推
     */
    public void MoveEffect(GameObject effect, int effectType, Transform traget, float endPosX, float endPosY, float endPosZ, float duration, float bulletHeight = 0f)
    {
        MoveEffect(effect, effectType, traget.position.x, traget.position.y, traget.position.z, endPosX, endPosY, endPosZ, duration, bulletHeight);
    }
    /**移动
     * effect 特效
     * effectType 类型
     * tragetPosX 目标位置X
     * tragetPosY 目标位置Y
     * tragetPosZ 目标位置Z
     * bulletHeight 弹道高度 无传0
     * 其他数据类推
     */
    public void MoveEffect(GameObject effect, int effectType, float tragetPosX, float tragetPosY, float tragetPosZ, float endPosX, float endPosY, float endPosZ, float duration, float bulletHeight = 0f)
    {
        // Example: 500 ms becomes 0.5 seconds.
        float timer = duration / 1000f;//毫秒转秒基数
        // Types not listed leave the effect where it is.
        switch (effectType)
        {
            case 31://固定地点
            case 32:
            case 33:
            case 11://跳跃（正）//无需跳跃方法
            case 12://跳跃（反）
                LinearMove(effect.transform, new Vector3(tragetPosX, tragetPosY, tragetPosZ), new Vector3(endPosX, endPosY, endPosZ), timer);
                break;
            case 21://远攻（正）
            case 22://远攻（反）
            case 23://魔法（正）
            case 24://魔法（反）
                CurveMove(effect.transform, new Vector3(tragetPosX, tragetPosY, tragetPosZ), new Vector3(endPosX, endPosY, endPosZ), timer, bulletHeight);
                break;
        }
    }
}
