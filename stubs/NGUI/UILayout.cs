// Stand-in for NGUI's layout components: UIGrid (children in fixed-size cells), UITable (children
// in rows/columns sized by their widget bounds), UIWrapContent (recycles children while a panel
// scrolls), UICenterOnChild and UICenterOnClick (spring the panel so a child sits at its center).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out a transform's children. The grid puts them in equal cells, and the table puts them in
/// rows and columns sized by their widget bounds. Both sort through UIGrid.StableSort, shift the
/// block so its pivot sits at the origin, optionally constrain it to a clipped parent panel, and
/// disable themselves after placing. Wrap content orders its children along the scroll axis and
/// hooks the panel's onClipMove. It then moves any child more than half the children's extent from
/// the panel center to the far side, reporting indices through onInitializeItem. Center-on-child
/// springs the scroll view's panel toward the active child nearest the center after a drag, or
/// toward a clicked child through center-on-click.
/// </summary>
public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public delegate void OnReposition();

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    /// <summary>Cells per row (Horizontal) or column (Vertical); 0 puts everything on one line.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

    /// <summary>
    /// Only a subclass could set this flag, because no member here ever raises it. NGUI's grid and
    /// table raise it through their repositionNow setter, which also re-enables the component.
    /// Without that, Update and LateUpdate here only turn the component off.
    /// </summary>
    protected bool mReposition;

    public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
    public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
    public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

    /// <summary>The children to place (active ones only with hideInactive), in sorting order.</summary>
    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting != Sorting.None)
        {
            if (sorting == Sorting.Alphabetic) StableSort(list, SortByName);
            else if (sorting == Sorting.Horizontal) StableSort(list, SortHorizontal);
            else if (sorting == Sorting.Vertical) StableSort(list, SortVertical);
            else if (onCustomSort != null) StableSort(list, onCustomSort);
        }
        return list;
    }

    /// <summary>
    /// Ties fall back to each child's index in the copy taken before sorting, so equal keys keep
    /// their earlier order. For example, two children both at x 0, first A then B, stay A, B under
    /// SortHorizontal. NGUI's own grid sorts with List.Sort, which gives no such guarantee.
    /// </summary>
    internal static void StableSort(List<Transform> list, System.Comparison<Transform> cmp)
    {
        List<Transform> copy = new List<Transform>(list);
        list.Sort((a, b) => { int r = cmp(a, b); return r != 0 ? r : copy.IndexOf(a).CompareTo(copy.IndexOf(b)); });
    }

    /// <summary>Places the children: child i goes to cell (i % maxPerLine, i / maxPerLine), x to the
    /// right, y downwards, then the block is shifted so that its pivot sits at the grid's origin.</summary>
    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> list = GetChildList();
        int x = 0, y = 0, maxX = 0, maxY = 0;
        Vector3[] targets = new Vector3[list.Count];
        for (int i = 0; i < list.Count; ++i)
        {
            float depth = list[i].localPosition.z;
            targets[i] = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            maxX = Mathf.Max(maxX, arrangement == Arrangement.Horizontal ? x : y);
            maxY = Mathf.Max(maxY, arrangement == Arrangement.Horizontal ? y : x);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
        float fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
        for (int i = 0; i < list.Count; ++i)
        {
            Vector3 pos = new Vector3(targets[i].x - fx, targets[i].y - fy, targets[i].z);
            if (animateSmoothly && Application.isPlaying) SpringPosition.Begin(list[i].gameObject, pos, 15f).updateScrollView = true;
            else
            {
                SpringPosition sp = list[i].GetComponent<SpringPosition>();
                if (sp != null) sp.enabled = false;
                list[i].localPosition = pos;
            }
        }

        if (keepWithinPanel) ConstrainWithinPanel();
        if (onReposition != null) onReposition();
    }

    public void ConstrainWithinPanel()
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None) panel.ConstrainTargetToBounds(transform, true);
    }

    protected virtual void Start()
    {
        // This first placement uses animateSmoothly as set, so in play mode the children spring
        // into place from where they were. NGUI's UIGrid turns smoothing off for this first
        // Reposition and snaps them.
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        if (mReposition) Reposition();
        enabled = false;
    }
}

public class UITable : UIWidgetContainer
{
    public enum Direction { Down, Up }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public delegate void OnReposition();

    /// <summary>Children per row; 0 puts them all in one row.</summary>
    public int columns;
    public Direction direction = Direction.Down;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
    public bool hideInactive = true;
    public bool keepWithinPanel;
    public Vector2 padding = Vector2.zero;
    public OnReposition onReposition;
    public System.Comparison<Transform> onCustomSort;

    protected bool mReposition;

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) UIGrid.StableSort(list, UIGrid.SortByName);
        else if (sorting == Sorting.Horizontal) UIGrid.StableSort(list, UIGrid.SortHorizontal);
        else if (sorting == Sorting.Vertical) UIGrid.StableSort(list, UIGrid.SortVertical);
        else if (sorting == Sorting.Custom && onCustomSort != null) UIGrid.StableSort(list, onCustomSort);
        return list;
    }

    /// <summary>Each column is as wide as its widest child, each row as tall as its tallest; a child's
    /// widget bounds are aligned in its cell by cellAlignment; padding goes around every cell; then
    /// the whole block is shifted so that its pivot sits at the table's origin.</summary>
    public virtual void Reposition()
    {
        mReposition = false;
        List<Transform> children = GetChildList();
        int cols = columns > 0 ? columns : Mathf.Max(children.Count, 1);
        int rows = (children.Count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[children.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(rows, 1)];
        for (int i = 0; i < children.Count; ++i)
        {
            bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(children[i], children[i], !hideInactive);
            Vector3 scale = children[i].localScale;
            Vector3 size = Vector3.Scale(bounds[i].size, scale);
            bounds[i] = new Bounds(Vector3.Scale(bounds[i].center, scale), new Vector3(Mathf.Abs(size.x), Mathf.Abs(size.y), Mathf.Abs(size.z)));
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], bounds[i].size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], bounds[i].size.y);
        }

        Vector2 ca = NGUIMath.GetPivotOffset(cellAlignment);
        float totalW = 0f, totalH = 0f;
        for (int c = 0; c < cols; ++c) totalW += colWidth[c] + padding.x * 2f;
        for (int r = 0; r < rows; ++r) totalH += rowHeight[r] + padding.y * 2f;

        Vector3[] targets = new Vector3[children.Count];
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < children.Count; ++c)
            {
                int i = r * cols + c;
                Bounds b = bounds[i];
                float left = x + padding.x + (colWidth[c] - b.size.x) * ca.x;
                float cellTop = y + padding.y + (rowHeight[r] - b.size.y) * (1f - ca.y);
                Vector3 pos = children[i].localPosition;
                pos.x = left - b.min.x;
                pos.y = direction == Direction.Down ? -cellTop - b.max.y : cellTop - b.min.y;
                targets[i] = pos;
                x += colWidth[c] + padding.x * 2f;
            }
            y += rowHeight[r] + padding.y * 2f;
        }

        Vector2 po = NGUIMath.GetPivotOffset(pivot);
        float fx = totalW * po.x;
        float fy = direction == Direction.Down ? -totalH * (1f - po.y) : totalH * po.y;
        for (int i = 0; i < children.Count; ++i)
            children[i].localPosition = new Vector3(targets[i].x - fx, targets[i].y - fy, targets[i].z);

        if (keepWithinPanel)
        {
            UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
            if (panel != null && panel.clipping != UIDrawCall.Clipping.None) panel.ConstrainTargetToBounds(transform, true);
        }
        if (onReposition != null) onReposition();
    }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void LateUpdate()
    {
        if (mReposition) Reposition();
        enabled = false;
    }
}

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    public bool cullContent = true;
    /// <summary>Range of real indices; equal values mean no limit.</summary>
    public int minIndex;
    public int maxIndex;
    public OnInitializeItem onInitializeItem;

    protected UIPanel mPanel;
    protected UIScrollView mScroll;
    protected bool mHorizontal;
    protected readonly List<Transform> mChildren = new List<Transform>();

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        if (mScroll != null) mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
    }

    protected virtual void OnMove(UIPanel panel) { WrapContent(); }

    bool CacheScrollView()
    {
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mScroll = mPanel != null ? mPanel.GetComponent<UIScrollView>() : null;
        if (mScroll == null) return false;
        mHorizontal = mScroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    /// <summary>Orders the children by their position along the scroll axis and lays them out
    /// itemSize apart from the origin.</summary>
    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView()) return;
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
        if (mHorizontal) UIGrid.StableSort(mChildren, UIGrid.SortHorizontal);
        else UIGrid.StableSort(mChildren, UIGrid.SortVertical);
        ResetChildPositions();
    }

    void ResetChildPositions()
    {
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    /// <summary>Moves every child that is more than half the children's extent away from the panel
    /// center by the whole extent to the other side, within minIndex/maxIndex.</summary>
    public virtual void WrapContent()
    {
        if (mPanel == null && !CacheScrollView()) return;
        float extents = itemSize * mChildren.Count * 0.5f;
        Vector3[] corners = mPanel.worldCorners;
        Vector3 center = Vector3.Lerp(transform.InverseTransformPoint(corners[0]), transform.InverseTransformPoint(corners[2]), 0.5f);
        bool noLimit = minIndex == maxIndex;
        for (int i = 0; i < mChildren.Count; ++i)
        {
            Transform t = mChildren[i];
            float distance = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
            float shift = 0f;
            if (distance < -extents) shift = extents * 2f;
            else if (distance > extents) shift = -extents * 2f;
            if (shift != 0f)
            {
                Vector3 pos = t.localPosition;
                if (mHorizontal) pos.x += shift; else pos.y += shift;
                int realIndex = mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : -Mathf.RoundToInt(pos.y / itemSize);
                if (noLimit || (realIndex >= minIndex && realIndex <= maxIndex))
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
            }
            if (cullContent)
            {
                float d = mHorizontal ? t.localPosition.x - center.x : t.localPosition.y - center.y;
                Vector4 cr = mPanel.finalClipRegion;
                float half = (mHorizontal ? cr.z : cr.w) * 0.5f + itemSize;
                bool visible = Mathf.Abs(d) <= half;
                if (t.gameObject.activeSelf != visible) NGUITools.SetActive(t.gameObject, visible, false);
            }
        }
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem == null) return;
        int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : -Mathf.RoundToInt(item.localPosition.y / itemSize);
        onInitializeItem(item.gameObject, index, realIndex);
    }
}

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;
    public SpringPanel.OnFinished onFinished;
    public OnCenterCallback onCenter;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    protected virtual void OnEnable()
    {
        if (FindScrollView()) mScrollView.onDragFinished += OnDragFinished;
    }

    protected virtual void OnDisable()
    {
        if (mScrollView != null) mScrollView.onDragFinished -= OnDragFinished;
    }

    void OnDragFinished() { if (enabled) Recenter(); }

    bool FindScrollView()
    {
        if (mScrollView == null) mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return mScrollView != null;
    }

    /// <summary>Centers on the active child nearest to the panel's center.</summary>
    public void Recenter()
    {
        if (!FindScrollView() || mScrollView.panel == null) return;
        Vector3[] corners = mScrollView.panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        Transform closest = null;
        float min = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < min) { min = d; closest = t; }
        }
        CenterOn(closest);
    }

    /// <summary>Springs the scroll view's panel so that target ends up at the panel's center.</summary>
    public void CenterOn(Transform target)
    {
        if (target == null || !FindScrollView() || mScrollView.panel == null) return;
        UIPanel panel = mScrollView.panel;
        Transform panelTrans = panel.cachedTransform;
        Vector3[] corners = panel.worldCorners;
        Vector3 center = (corners[0] + corners[2]) * 0.5f;
        Vector3 offset = panelTrans.InverseTransformPoint(target.position) - panelTrans.InverseTransformPoint(center);
        if (!mScrollView.canMoveHorizontally) offset.x = 0f;
        if (!mScrollView.canMoveVertically) offset.y = 0f;
        offset.z = 0f;
        mScrollView.currentMomentum = Vector3.zero;
        SpringPanel.Begin(panel.cachedGameObject, panelTrans.localPosition - offset, springStrength).onFinished = onFinished;
        mCenteredObject = target.gameObject;
        if (onCenter != null) onCenter(mCenteredObject);
    }
}

public class UICenterOnClick : MonoBehaviour
{
    /// <summary>Centers the clicked item: through a UICenterOnChild above it, else by springing the
    /// clipped panel above it.</summary>
    protected virtual void OnClick()
    {
        UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (center != null)
        {
            if (center.enabled) center.CenterOn(transform);
        }
        else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            Vector3 offset = -panel.cachedTransform.InverseTransformPoint(transform.position);
            if (sv != null && !sv.canMoveHorizontally) offset.x = panel.cachedTransform.localPosition.x;
            if (sv != null && !sv.canMoveVertically) offset.y = panel.cachedTransform.localPosition.y;
            SpringPanel.Begin(panel.cachedGameObject, offset, 6f);
        }
    }
}
