// Stand-in for NGUI's UIWidget: size, pivot, depth, color/alpha and corners of a 2D UI
// element; the panel it belongs to and the draw call the panel put it in. No geometry is built.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

    public delegate void OnDimensionsChanged();
    public delegate void OnPostFillCallback(UIWidget widget, int bufferOffset, List<Vector3> verts, List<Vector2> uvs, List<Color> cols);
    public delegate bool HitCheck(Vector3 worldPos);

    /// <summary>Every enabled widget.</summary>
    public static readonly List<UIWidget> list = new List<UIWidget>();

    public OnDimensionsChanged onChange;
    public float aspectRatio = 1f;
    /// <summary>Set by the panel when it sorts its widgets into draw calls.</summary>
    public UIDrawCall drawCall;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected AspectRatioSource mKeep = AspectRatioSource.Free;
    protected UIPanel mPanel;

    public Color color
    {
        get { return mColor; }
        set { if (mColor != value) { mColor = value; MarkAsChanged(); } }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { if (mColor.a != value) { mColor.a = value; MarkAsChanged(); } }
    }

    public int depth
    {
        get { return mDepth; }
        set { if (mDepth != value) { mDepth = value; UIPanel.SetDirty(); } }
    }

    public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }
    public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }

    public virtual int minWidth { get { return 2; } }
    public virtual int minHeight { get { return 2; } }

    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set
        {
            if (mKeep == value) return;
            mKeep = value;
            if (value != AspectRatioSource.Free && mHeight > 0) aspectRatio = (float)mWidth / mHeight;
        }
    }

    /// <summary>Changing the pivot keeps the widget where it is on screen (the transform moves).</summary>
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value) return;
            Vector3 before = worldCorners[0];
            mPivot = value;
            Vector3 after = worldCorners[0];
            // NGUI also rounds the new local x and y to whole units and keeps the local z. This
            // stub moves by the exact world difference.
            cachedTransform.position += before - after;
            MarkAsChanged();
        }
    }

    public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

    public UIPanel panel
    {
        get { if (mPanel == null) mPanel = NGUITools.FindInParents<UIPanel>(cachedTransform); return mPanel; }
        set { mPanel = value; }
    }

    public virtual Material material { get { return null; } }
    /// <summary>
    /// This stub throws NotSupportedException where NGUI throws NotImplementedException.
    /// </summary>
    public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { throw new System.NotSupportedException(GetType() + " has no settable texture"); } }

    /// <summary>What the panel groups draw calls by; null means the widget draws nothing.</summary>
    public virtual Object drawKey { get { Material m = material; if (m != null) return m; return mainTexture; } }

    public virtual Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

    /// <summary>Rect in local space as (left, bottom, right, top).</summary>
    public virtual Vector4 drawingDimensions
    {
        get
        {
            Vector2 po = pivotOffset;
            Vector2 size = localSize;
            float x0 = -po.x * size.x, y0 = -po.y * size.y;
            return new Vector4(x0, y0, x0 + size.x, y0 + size.y);
        }
    }

    public override Vector3[] localCorners
    {
        get
        {
            Vector4 d = drawingDimensions;
            return new Vector3[] { new Vector3(d.x, d.y, 0f), new Vector3(d.x, d.w, 0f), new Vector3(d.z, d.w, 0f), new Vector3(d.z, d.y, 0f) };
        }
    }

    public override Vector3[] worldCorners { get { return ToWorld(localCorners); } }

    public virtual void SetDimensions(int w, int h)
    {
        w = Mathf.Max(w, minWidth);
        h = Mathf.Max(h, minHeight);
        // NGUI sets aspectRatio to width/height here when the ratio is free. This stub leaves
        // aspectRatio unchanged in that case.
        if (mKeep == AspectRatioSource.BasedOnWidth) h = Mathf.Max(Mathf.RoundToInt(w / aspectRatio), minHeight);
        else if (mKeep == AspectRatioSource.BasedOnHeight) w = Mathf.Max(Mathf.RoundToInt(h * aspectRatio), minWidth);
        if (w == mWidth && h == mHeight) return;
        mWidth = w;
        mHeight = h;
        OnDimensionsDone();
    }

    protected void OnDimensionsDone()
    {
        MarkAsChanged();
        if (onChange != null) onChange();
    }

    public virtual void MarkAsChanged()
    {
        UIPanel.SetDirty();
    }

    /// <summary>Rounds the position to whole units; sprites and textures also take their source size.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 p = cachedTransform.localPosition;
        // NGUI also resets the local scale to the signs of x and y with z at 1. This stub leaves
        // the scale as it is.
        cachedTransform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }

    public override void ParentHasChanged()
    {
        base.ParentHasChanged();
        mPanel = null;
        UIPanel.SetDirty();
    }

    protected virtual void OnEnable()
    {
        mPanel = null;
        if (!list.Contains(this)) list.Add(this);
        MarkAsChanged();
    }

    protected virtual void OnDisable()
    {
        list.Remove(this);
        drawCall = null;
        mPanel = null;
        UIPanel.SetDirty();
    }

    protected virtual void OnDestroy() { list.Remove(this); }
}
