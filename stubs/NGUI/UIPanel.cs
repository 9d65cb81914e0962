// Stand-in for NGUI's UIPanel: depth, alpha, clipping region (base region, clip offset, softness),
// corners, constrain offsets, and the sorting of its widgets into draw calls with render queues.
// Geometry is not built; draw calls carry only their state.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public enum RenderQueue { Automatic, StartAt, Explicit }

    public delegate void OnGeometryUpdated();
    public delegate void OnClippingMoved(UIPanel panel);
    public delegate Material OnCreateMaterial(UIWidget widget, Material mat);

    /// <summary>Every enabled panel, sorted by depth at each rebuild.</summary>
    public static readonly List<UIPanel> list = new List<UIPanel>();
    static bool sDirty = true;

    public OnGeometryUpdated onGeometryUpdated;
    public OnClippingMoved onClipMove;
    public RenderQueue renderQueue = RenderQueue.Automatic;
    public int startingRenderQueue = 3000;
    public bool softBorderPadding = true;
    /// <summary>Draw calls of this panel, in drawing order (filled at the rebuild).</summary>
    public readonly List<UIDrawCall> drawCalls = new List<UIDrawCall>();
    /// <summary>Enabled widgets of this panel, sorted by depth (filled at the rebuild).</summary>
    public readonly List<UIWidget> widgets = new List<UIWidget>();

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] int mSortingOrder;
    [SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { float v = Mathf.Clamp01(value); if (mAlpha != v) { mAlpha = v; SetDirty(); } }
    }

    public int depth { get { return mDepth; } set { if (mDepth != value) { mDepth = value; SetDirty(); } } }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { if (mClipping != value) { mClipping = value; SetDirty(); } }
    }

    public bool hasClipping { get { return mClipping == UIDrawCall.Clipping.SoftClip || mClipping == UIDrawCall.Clipping.TextureMask; } }

    /// <summary>Number of clipping panels from this one up to the root.</summary>
    public int clipCount
    {
        get
        {
            int count = 0;
            for (UIPanel p = this; p != null; p = p.parentPanel) if (p.hasClipping) ++count;
            return count;
        }
    }

    public UIPanel parentPanel { get { Transform p = cachedTransform.parent; return p != null ? NGUITools.FindInParents<UIPanel>(p) : null; } }

    /// <summary>Clip region as (center x, center y, width, height), before the clip offset.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { if (mClipRange != value) { mClipRange = value; SetDirty(); } }
    }

    /// <summary>Moves the clip region in local space; callers move the transform the other way to scroll.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { if (mClipSoftness != value) { mClipSoftness = value; SetDirty(); } }
    }

    /// <summary>The region really shown, in local space: the clip region moved by the clip offset,
    /// or, without clipping, the root's view centered on the root.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            if (mClipping != UIDrawCall.Clipping.None)
                return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
            Vector2 size = GetViewSize();
            UIRoot rt = root;
            Vector3 c = rt != null ? cachedTransform.InverseTransformPoint(rt.transform.position) : Vector3.zero;
            return new Vector4(c.x, c.y, size.x, size.y);
        }
    }

    /// <summary>Center and half size of the final clip region, as the clip shaders take it.</summary>
    public Vector4 drawCallClipRange
    {
        get { Vector4 cr = finalClipRegion; return new Vector4(cr.x, cr.y, cr.z * 0.5f, cr.w * 0.5f); }
    }

    public Vector2 GetViewSize()
    {
        if (mClipping != UIDrawCall.Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
        UIRoot rt = root;
        if (rt == null || Screen.height <= 0) return new Vector2(Screen.width, Screen.height);
        float h = rt.activeHeight;
        return new Vector2(Mathf.Round(h * Screen.width / Screen.height), h);
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - cr.z * 0.5f, y0 = cr.y - cr.w * 0.5f, x1 = x0 + cr.z, y1 = y0 + cr.w;
            return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
        }
    }

    public override Vector3[] worldCorners { get { return ToWorld(localCorners); } }

    /// <summary>Offset that brings the local-space rect [min, max] inside the clip region (inside the
    /// soft border when it is padded), or over all of it when the rect is the larger one.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        if (softBorderPadding && mClipping == UIDrawCall.Clipping.SoftClip)
        {
            minArea += mClipSoftness;
            maxArea -= mClipSoftness;
        }
        return NGUIMath.ConstrainRect(min, max, minArea, maxArea);
    }

    /// <summary>Moves target so that targetBounds (in this panel's space) end up inside the region.</summary>
    public bool ConstrainTargetToBounds(Transform target, ref Bounds targetBounds, bool immediate)
    {
        Vector3 offset = CalculateConstrainOffset(targetBounds.min, targetBounds.max);
        if (offset.sqrMagnitude <= 0f) return false;
        if (immediate)
        {
            target.localPosition += offset;
            targetBounds.center += offset;
            SpringPosition sp = target.GetComponent<SpringPosition>();
            if (sp != null) sp.enabled = false;
        }
        else
        {
            SpringPosition sp = SpringPosition.Begin(target.gameObject, target.localPosition + offset, 13f);
            sp.worldSpace = false;
        }
        return true;
    }

    public bool ConstrainTargetToBounds(Transform target, bool immediate)
    {
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform, target);
        return ConstrainTargetToBounds(target, ref bounds, immediate);
    }

    /// <summary>Asks for the draw calls to be rebuilt at the next LateUpdate.</summary>
    public static void SetDirty() { sDirty = true; }

    public static int CompareFunc(UIPanel a, UIPanel b)
    {
        if (a.mDepth != b.mDepth) return a.mDepth < b.mDepth ? -1 : 1;
        return a.mSortingOrder.CompareTo(b.mSortingOrder);
    }

    /// <summary>Sorts panels by depth, gives every enabled widget to its nearest enabled panel, groups
    /// each panel's widgets (by depth) into draw calls sharing a material/texture, and numbers the
    /// draw calls' render queues from 3000 on (or from startingRenderQueue).</summary>
    public static void RebuildAllDrawCalls()
    {
        sDirty = false;
        list.Sort(CompareFunc);
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].widgets.Clear();
            for (int d = 0; d < list[i].drawCalls.Count; ++d) UIDrawCall.Release(list[i].drawCalls[d]);
            list[i].drawCalls.Clear();
        }

        for (int i = 0; i < UIWidget.list.Count; ++i)
        {
            UIWidget w = UIWidget.list[i];
            if (w == null) continue;
            w.drawCall = null;
            w.panel = null;
            UIPanel p = w.panel;
            if (p != null && list.Contains(p)) p.widgets.Add(w);
        }

        int rq = 3000;
        for (int i = 0; i < list.Count; ++i)
        {
            UIPanel p = list[i];
            if (p.renderQueue == RenderQueue.Automatic) p.startingRenderQueue = rq;
            else rq = p.startingRenderQueue;
            p.widgets.Sort((a, b) => a.depth.CompareTo(b.depth));

            UIDrawCall dc = null;
            for (int j = 0; j < p.widgets.Count; ++j)
            {
                UIWidget w = p.widgets[j];
                Object key = w.drawKey;
                if (key == null) continue;
                if (dc == null || dc.key != key)
                {
                    dc = UIDrawCall.Create(p, w, key);
                    p.drawCalls.Add(dc);
                }
                w.drawCall = dc;
            }

            for (int d = 0; d < p.drawCalls.Count; ++d)
            {
                p.drawCalls[d].renderQueue = p.renderQueue == RenderQueue.Explicit ? p.startingRenderQueue : rq++;
            }
            if (p.renderQueue == RenderQueue.Explicit) rq = p.startingRenderQueue + 1;
            if (p.onGeometryUpdated != null) p.onGeometryUpdated();
        }
    }

    protected virtual void OnEnable()
    {
        if (!list.Contains(this)) list.Add(this);
        SetDirty();
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
        for (int d = 0; d < drawCalls.Count; ++d) UIDrawCall.Release(drawCalls[d]);
        drawCalls.Clear();
        widgets.Clear();
        SetDirty();
    }

    /// <summary>The first panel of the list rebuilds everything once per frame when something changed.</summary>
    protected virtual void LateUpdate()
    {
        if (sDirty && list.Count > 0 && list[0] == this) RebuildAllDrawCalls();
    }
}
