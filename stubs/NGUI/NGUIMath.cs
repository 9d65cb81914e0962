// Stand-in for NGUI's NGUIMath: pivot offsets, widget bounds relative to a transform, rect
// constraining, angle wrapping and the frame-rate independent spring helpers.
using UnityEngine;

public static class NGUIMath
{
    /// <summary>Pivot as a fraction of the size: (0,0) bottom-left, (1,1) top-right.</summary>
    public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
    {
        Vector2 v = Vector2.zero;
        if (pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Bottom) v.x = 0.5f;
        else if (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) v.x = 1f;
        if (pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.Center || pv == UIWidget.Pivot.Right) v.y = 0.5f;
        else if (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) v.y = 1f;
        return v;
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive) { return CalculateRelativeWidgetBounds(trans, trans, considerInactive); }
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content) { return CalculateRelativeWidgetBounds(relativeTo, content, false); }

    /// <summary>Bounds of every widget under content (itself included), in relativeTo's local space.
    /// Without widgets: an empty box at content's position.</summary>
    public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive, bool considerChildren = true)
    {
        if (content == null || relativeTo == null) return new Bounds(Vector3.zero, Vector3.zero);
        UIWidget[] widgets = considerChildren ? content.GetComponentsInChildren<UIWidget>(considerInactive) : content.GetComponents<UIWidget>();
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        for (int i = 0; i < widgets.Length; ++i)
        {
            UIWidget w = widgets[i];
            if (!considerInactive && !w.enabled) continue;
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 p = relativeTo.InverseTransformPoint(corners[j]);
                if (!any) { b = new Bounds(p, Vector3.zero); any = true; }
                else b.Encapsulate(p);
            }
        }
        if (!any) return new Bounds(relativeTo.InverseTransformPoint(content.position), Vector3.zero);
        return b;
    }

    /// <summary>Bounds of every widget under trans, in world space.</summary>
    public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
    {
        if (trans == null) return new Bounds(Vector3.zero, Vector3.zero);
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
        Bounds b = new Bounds(widgets[0].worldCorners[0], Vector3.zero);
        for (int i = 0; i < widgets.Length; ++i)
        {
            Vector3[] corners = widgets[i].worldCorners;
            for (int j = 0; j < 4; ++j) b.Encapsulate(corners[j]);
        }
        return b;
    }

    /// <summary>Offset that moves the rect [minRect, maxRect] inside [minArea, maxArea]; a rect larger
    /// than the area is moved so that it covers the area instead.</summary>
    public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
    {
        return new Vector2(Constrain(minRect.x, maxRect.x, minArea.x, maxArea.x), Constrain(minRect.y, maxRect.y, minArea.y, maxArea.y));
    }

    static float Constrain(float min, float max, float minArea, float maxArea)
    {
        if (max - min > maxArea - minArea)
        {
            if (min > minArea) return minArea - min;
            if (max < maxArea) return maxArea - max;
            return 0f;
        }
        if (min < minArea) return minArea - min;
        if (max > maxArea) return maxArea - max;
        return 0f;
    }

    /// <summary>Angle in degrees wrapped into (-180, 180].</summary>
    public static float WrapAngle(float angle)
    {
        while (angle > 180f) angle -= 360f;
        while (angle <= -180f) angle += 360f;
        return angle;
    }

    /// <summary>Fraction of the remaining distance a spring of this strength covers in deltaTime.</summary>
    public static float SpringLerp(float strength, float deltaTime)
    {
        if (deltaTime <= 0f) return 0f;
        return 1f - Mathf.Exp(-strength * deltaTime);
    }

    public static Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime) { return from + (to - from) * SpringLerp(strength, deltaTime); }

    /// <summary>Slows velocity down and returns the distance covered during deltaTime.</summary>
    public static Vector3 SpringDampen(ref Vector3 velocity, float strength, float deltaTime)
    {
        if (deltaTime <= 0f) return Vector3.zero;
        float keep = Mathf.Exp(-strength * deltaTime);
        Vector3 offset = velocity * ((1f - keep) / strength);
        velocity *= keep;
        return offset;
    }
}
