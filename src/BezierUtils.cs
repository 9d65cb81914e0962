/*
 * Samples quadratic Bezier curves. Calculate builds a point whose x and z come from one curve at
 * xvalue and whose y comes from another at yvalue, and EffectMoveMgr uses the sampler for its
 * arcs.
 */
using UnityEngine;

public class BezierUtils
{
    #region test
    private static Vector3 xp0 = new Vector3(-3.5f, 0, 9);
    private static Vector3 xp2 = new Vector3(18, 0, 3);

    private static Vector3 yp0 = new Vector3(0, 2.5f, 0);
    private static Vector3 yp2 = new Vector3(0, -3.5f, 0);
    #endregion test
    public static Vector3 Calculate(float xvalue, float yvalue)
    {
        Vector3 xp1 = Vector3.zero;
        // With the test points, x = -(3+9) = -12, and since 3-9 < 0 the control point becomes
        // (14.5, 0, -12); otherwise it stays at zero.
        float x = -(xp2.z+xp0.z);
        if ((xp2.z-xp0.z)<0)
        {
            xp1 = new Vector3(xp0.x + xp2.x, 0, x);
        }
        Vector3 xbeizer = CalculateQuadraticBezierPoint(xvalue, xp0, xp1, xp2);
        
        Vector3 yp1 = new Vector3(xp0.x + xp2.x, 0, x);
        Vector3 ybeizer = CalculateQuadraticBezierPoint(yvalue, yp0, yp1, yp2);
        return new Vector3(xbeizer.x, ybeizer.y, xbeizer.z);
    }
    // P(t) = (1-t)²P1+2(1-t)tP2+t²P3， t∈[0,1]，P1为起始点, P2为控制点, P3为终止点.
    // 二次贝塞尔点的计算
    public static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        //计算多项式系数
        float u = 1 - t;
        float tt = t * t;
        float uu = u * u;
        Vector3 p = uu * p0; //第一项
        p += 2 * u * t * p1; //第二项
        p += tt * p2; //第三项
        return p;
    }
}
