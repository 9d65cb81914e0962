/*
 * Recycles a fixed set of child transforms along one axis of an NGUI scroll view, so a list of
 * data indices from min to max, or an endless list when min and max are both -1, is shown with
 * only as many objects as there are children. ReInit (or Reposition) caches the panel and scroll
 * view, lays the children out spacing apart from childRoot's origin, and hooks OnPanelMove to the
 * panel's clip movement. From then on each move runs Wrap, which jumps any child more than half
 * the list length from the clip centre to the other end and reports it through onInitializeItem.
 * Every child's GameObject name holds the data index at its position, and CenterOrConstrain,
 * Reduce and GetMaxAndMinIndex find or parse children by that name. Add, Reduce and MoveTo change
 * the range or scroll to an index, switching wrapping and refreshing off through shared flags
 * while they work, and OnMoveEnd updates the previous and next buttons after drags and moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CircleList : MonoBehaviour
{
    #region 公共属性

    /// <summary>
    /// Highest data index of a finite list, inclusive; together with min equal to -1 it marks a
    /// looping list (see isLoop and SetLoop).
    /// </summary>
    [Tooltip("最大索引")]
    public int max;
    /// <summary>
    /// Sign of the axis along which indices grow; ReInit forces it to 1 or -1, and every index is
    /// computed as direction times the rounded position divided by spacing.
    /// </summary>
    [Tooltip("方向")]
    public int direction = 1;
    /// <summary>
    /// Chooses the x axis (true) or the y axis for layout, wrapping and clip measures; the scroll
    /// bar code only acts on vertical lists.
    /// </summary>
    [Tooltip("是否水平")]
    public bool horizontal = true;
    /// <summary>
    /// Distance between neighbouring items in childRoot's local units, and also the divisor that
    /// turns a position into an index.
    /// </summary>
    [Tooltip("间距")]
    public int spacing = 100;
    /// <summary>
    /// Lowest data index; it stays 0 unless SetLoop sets it to -1, and as a private field it is not
    /// serialized.
    /// </summary>
    [Tooltip("最小索引")]
    int min;
    public UIScrollBar scrollBar;
    /// <summary>
    /// Invoked by UpdateItem with the item's GameObject, its slot in m_childs and the data index
    /// read from its position.
    /// </summary>
    public RAction<GameObject, int, int, bool> onInitializeItem;
    /// <summary>
    /// 移动结束回调
    /// </summary>
    public CAction onMoveEnd;
    public bool isBarColliderEnabled;
    /// <summary>
    /// 到顶部隐藏上一个按钮
    /// </summary>
    public GameObject preBtn;
    /// <summary>
    /// 到底部隐藏下一个按钮
    /// </summary>
    public GameObject nextBtn;
    /// <summary>
    /// 是否完成初始化
    /// </summary>
    bool isInit;
    /// <summary>
    /// Set when a scroll view reset was requested; Start and OnEnable apply it if the object was
    /// inactive at the time.
    /// </summary>
    bool needReposition;
    /// <summary>
    /// 子物体的容器
    /// </summary>
    public Transform childRoot;

    /// <summary>
    /// 是否根据滑动面板的位置计算索引
    /// </summary>
    public bool pivotFromScroll = true;
    /// <summary>
    /// When 0 or greater, the next CenterOrConstrain call casts it to a UIWidget.Pivot and uses it
    /// instead of the computed pivot; it is reset to -1 afterwards, so it applies once.
    /// </summary>
    public int keepSidePivot = -1;
    #endregion

    #region 内部方法

    /// <summary>
    /// 页面面板
    /// </summary>
    protected UIPanel m_panel;
    /// <summary>
    /// 滑动面板
    /// </summary>
    protected UIScrollView m_scroller;
    /// <summary>
    /// Item slots in the order SortChilds found them; slot i starts at i*spacing*direction.
    /// AddChild does not add to this list, so new children take part only after SortChilds runs
    /// again.
    /// </summary>
    protected List<Transform> m_childs = new List<Transform>();

    /// <summary>
    /// Scroll view position and clip offset captured the first time CacheComponent finds them;
    /// ReInit and Reposition restore both before laying out.
    /// </summary>
    Vector3 m_orginPos;
    Vector2 m_orginClipOffset;
    /// <summary>
    /// Content pivot saved from the scroll view so ResetPanel can put it back after centring a list
    /// shorter than the clip area.
    /// </summary>
    UIWidget.Pivot pivot = UIWidget.Pivot.Center;
    /// <summary>
    /// Guards: Wrap runs from OnPanelMove only while m_enableWrap is set, UpdateScrollBar only
    /// while m_enableBar is set, and RefreshData does nothing while m_enableRefresh is cleared.
    /// </summary>
    bool m_enableWrap = true;
    bool m_enableBar = true,m_enableRefresh = true;
    /// <summary>
    /// True until the first ReInit; while set, Wrap reports every in-range slot instead of only the
    /// slots it moves.
    /// </summary>
    bool isFrist = true;

    #endregion

    #region 继承

    /// <summary>
    /// Applies a reset requested while the object was inactive; the flag is cleared first so it
    /// runs once.
    /// </summary>
    void Start () {
        if (needReposition)
        {
            needReposition = false;
            m_scroller.ResetPosition();
            m_scroller.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// ReInit also calls this through Invoke when there were no slots yet, retrying the reset
    /// shortly after.
    /// </summary>
    void OnEnable()
    {
        if (needReposition)
        {
            needReposition = false;
            m_scroller.ResetPosition();
            m_scroller.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Rebuilds the list from the current children and is the only place that installs OnPanelMove
    /// on the panel.
    /// </summary>
    [ContextMenu("ex")]
    public void ReInit()
    {
        if (CacheComponent())
        {
            // The clip callback is detached first so the repositioning below does not trigger Wrap
            // or UpdateScrollBar halfway through.
            m_panel.onClipMove = null;
            //校正方向
            direction = direction > 0 ? 1 : -1;

            // Content pivot follows the start of the list: horizontal with direction 1 anchors
            // Left, vertical with direction -1 anchors Top.
            m_scroller.contentPivot = horizontal ? direction > 0 ? UIWidget.Pivot.Left : UIWidget.Pivot.Right : direction > 0 ? UIWidget.Pivot.Bottom : UIWidget.Pivot.Top;
            m_scroller.movement = horizontal ? UIScrollView.Movement.Horizontal : UIScrollView.Movement.Vertical;

            //重置滚动面板和裁剪区域
            m_scroller.transform.localPosition = m_orginPos;
            m_panel.clipOffset = m_orginClipOffset;
            // Marked pending first; it is cleared only if the reset can be applied now, otherwise
            // Start or OnEnable applies it.
            needReposition = true;
            if (gameObject.activeInHierarchy) {
                // m_childs is filled only by SortChilds below, so on a first ReInit this count is
                // zero and the retry path is taken.
                if (m_childs.Count > 0)
                {
                    m_scroller.ResetPosition();
                    m_scroller.RestrictWithinBounds(true);
                    needReposition = false;
                }
                else
                {
                    // Retries the reset via OnEnable after 0.01 seconds while needReposition stays
                    // set.
                    Invoke("OnEnable", 0.01f);
                }
            }
 
            //校正子物体
            SortChilds();
            //更新滑动条
            if (scrollBar) {
                // Bar starts at 0 without firing its change handlers.
                scrollBar.Set(0, false);
            }
            //包裹
            Wrap();
            // Cleared after the first Wrap, which has just reported every in-range slot; later
            // wraps only report slots they move.
            isFrist = false;
            m_enableRefresh = true;
            // Refresh is forced on so every slot reports its data through onInitializeItem before
            // the clip callback is attached.
            RefreshData();
            //添加委托
            m_panel.onClipMove = OnPanelMove;

            OnMoveEnd();
            isInit = true;
        }
    }


    #endregion

    #region List功能

    /// <summary>
    /// Reparents the component's transform under childRoot with zero position, unit scale and no
    /// rotation; nothing happens without childRoot, and the slot list is not rebuilt.
    /// </summary>
    public void AddChild(Component child) {
        if (child) {
            Transform childTrans = null;
            if (child is Transform) {
                childTrans = child as Transform;
            }
            childTrans = child.transform;
            if (childRoot) {
                childTrans.parent = childRoot;
                childTrans.localPosition = Vector3.zero;
                childTrans.localScale = Vector3.one;
                childTrans.localRotation = Quaternion.Euler(Vector3.zero);
            }
        }
    }

    public void AddChild(GameObject child)
    {
        if (child)
        {
            AddChild(child.transform);
        }
    }

    /// <summary>
    /// Switches a finite list to looping by setting both min and max to -1.
    /// </summary>
    public void SetLoop() {
        if (!isLoop()) {
            min = max = -1; 
        }
    }

    /// <summary>
    /// Extends a finite list by count indices. With 5 slots, max 3 plus 4 gives 7, and since 3 was
    /// below 5 the slots are relaid from zero; max 10 plus 2 gives 12 and only sideLimit grows, to
    /// 13*100-50 = 1250 for spacing 100.
    /// </summary>
    public void Add(int count,bool refresh= false) {
        bool isLoop = this.isLoop();
        if (!isLoop && count > 0)
        {
            int _max = max;
            max += count;

            /**
            *           Min                       Max                      childCount     
            *   1.       0    |      ^       0       1                        3
            *   2.       0    |          ^   0    |   1        |  2          3
            *   3.       0    |               ^   0    |   1    |  2          3
            *   4.       0        1      |      ^   0    1       |   2        3
            *   5       -2 -1|  0    1       |      2         ^ -2 -1  |  0    1
            *   6       -2 -1|  0    1       |      2             ^ -2 -1  |  0    1
            *   7       -2 -1|  0    1       |      2                 ^ -2 -1  |  0    1
            *  
            */
            int childCount = m_childs.Count;
            if ((max <= childCount) || ((_max < m_childs.Count) && (max >= childCount)))
            {
                m_enableWrap = false;
                // Relayout with wrap off: ResetChildPosition activates slots up to the new max and
                // RefreshData reports them; the early return skips the optional refresh below.
                ResetChildPosition(Vector3.zero, true);
                RefreshData();
                m_enableWrap = true;
                return;
            } else {
                // childCount is reused here as a length: half an item beyond the centre of the
                // last index.
                childCount = (max + 1) * spacing - spacing / 2;
                if (m_scroller)
                {
                    m_scroller.sideLimit = new Vector3(childCount, childCount, 0);
                }
            }
        } else if (isLoop)
        {
            if (m_scroller)
            {
                // A looping list has no side limit.
                m_scroller.sideLimit = new Vector3(int.MaxValue, int.MaxValue, 0);
            }
        }
        if (refresh)
        {
            RefreshData();
        }
    }

    /// <summary>
    /// 获取左上角的索引
    /// </summary>
    /// <returns></returns>
    public int GetLastIndex() {
        if (CacheComponent()) {
            // The data index at the clip offset, signed by direction as the views are named. E.g.
            // offset 250 with spacing 100 gives 2, since Mathf.RoundToInt rounds halves to even.
            // Next and Previous step from it.
            return direction * Mathf.RoundToInt(GetClipOffset() / spacing);
        }
        return -1;
    }

    /// <summary>
    /// 获取左上角的索引
    /// </summary>
    /// <returns></returns>
    public float GetPosIndex()
    {
        // Returns the axis component of C2S.CalculateOffset for childRoot against the panel with a
        // Left pivot, or 0 when components are missing; the result is a position value, not a
        // rounded index.
        if (CacheComponent())
        {
            Vector3 offset = C2S.CalculateOffset(m_panel, childRoot.gameObject, UIWidget.Pivot.Left);
            return horizontal ? offset.x : offset.y;
        }
        return 0;
    }

    /// <summary>
    /// 后面删索引
    /// </summary>
    /// <param name="count"></param>
    public void Reduce(int count, bool refresh = false)
    {
        // Shrinks a finite list by count indices from the end. If the new max no longer fills the
        // slots, everything is relaid from zero; otherwise, when childRoot has a child named with
        // the old max (or, for count above 1, the new max+1), the list moves to the new max with
        // _isReduce set. E.g. 5 slots, max 20, count 3: max becomes 17 and a child named 20 or 18
        // triggers MoveTo(17).
        if (count > 0 && !isLoop())
        {
            _isReduce = true;
            int _max = max;
            max -= count;
            int childCount = m_childs.Count;
            int totalSize = spacing * max;
            if (max < childCount - 1)
            {
                m_enableWrap = false;
                ResetChildPosition(Vector3.zero, true);
                RefreshData();
                m_enableWrap = true;
            }
            else
            {
                Transform t1 = childRoot.Find(_max.ToString());
                Transform t2 = count > 1 ? childRoot.Find((max + 1).ToString()) : null;
                if (t1 || t2)
                {
                    // Refreshing is suppressed during the move unless the caller asked for it;
                    // MoveTo still repositions items.
                    m_enableRefresh = refresh;
                    MoveTo(max, true);
                    m_enableRefresh = true;
                }else if (refresh)      
                {
                    RefreshData();
                }
            }
            _isReduce = false;
        }
    }

    /// <summary>
    /// 移动到制定索引
    /// </summary>
    /// <param name="index"></param>
    public void MoveTo(int index, bool imm = true, bool center = false, CAction action = null)
    {
        // Scrolls so the item for index lies inside the clip area. Finite lists clamp index into
        // [min, max]; imm jumps at once, otherwise the panel springs there and the rest runs in
        // ConstrainToPanel's finish callback. center centres the item, and action runs once the
        // move is complete.
        if (!isLoop())
        {
            index = Mathf.Clamp(index, min, max);
        }
        // Target box centred on index*spacing along the axis, one unit smaller than an item so an
        // exact fit needs no move. E.g. spacing 100, index 3, direction -1 gives a centre of -300
        // and a 99-wide box.
        int totalSize = direction * spacing * index;
        Vector3 constraint = new Vector3(horizontal ? totalSize : 0, horizontal ? 0 : totalSize, 0);
        Bounds bounds = new Bounds(constraint, new Vector3(spacing - 1, spacing - 1, 0));

        // Wrap is suspended so slots are not recycled while the panel jumps; it is turned back on
        // at the end or, for springs, in the finish lambda.
        m_enableWrap = false;
        if (imm)
        {
            // Stops a running spring so it cannot pull the panel back after the immediate move.
            SpringPanel sp = m_panel.GetComponent<SpringPanel>();
            if (sp)
            {
                sp.enabled = false;
            }
        }
        Vector2 offset = Vector2.zero;
        // Records the lowest and highest data indices among active slots before the move;
        // CenterOrConstrain reads _lastMax to choose which edge to align to.
        GetMaxAndMinIndex(ref _lastMin, ref _lastMax);
        offset = ConstrainToPanel(m_panel, bounds, imm, horizontal, !horizontal, () =>
        {
            if (!imm)
            {
                RefreshData(true);
                CenterOrConstrain(index, center, action,_isReduce,false);
                m_enableWrap = true;
            }
        });
   
        if(Vector3.Distance(offset, Vector3.zero) > 0.01f)
        {
            if (index > _lastMax || index < _lastMin)
            {
                // When the target lies outside the indices currently shown, every slot is shifted
                // back by the same offset at once.
                MoveChildTo(offset);
            }
            if (!imm)
            {
                // Animated move: m_enableWrap stays false until the spring's finish lambda sets it
                // again, which also does the refresh and alignment.
                return;
            }
            // Immediate move: slots are reported at their new positions before being aligned, then
            // the buttons and onMoveEnd are updated.
            RefreshData();
            CenterOrConstrain(index, center, action, _isReduce, imm);
            OnMoveEnd();
        }
        else if (imm)
        {
            // For animated moves the finish callback has already run synchronously in
            // ConstrainToPanel, so the callback and centring are not repeated here.
            if (center || _isReduce)
            {
                CenterOrConstrain(index, center, action,_isReduce, imm);
            }
            else if (action != null)
            {
                action();
            }
        }
        m_enableWrap = true;
    }

    /// <summary>
    /// 下一个
    /// </summary>
    public void Next() {
        // Steps one past GetLastIndex; MoveTo clamps finite lists, so at the end the list stays
        // put.
        MoveTo(GetLastIndex() + 1);
    }

    /// <summary>
    /// 上一个
    /// </summary>
    public void Previous()
    {
        MoveTo(GetLastIndex() - 1);
    }

    #endregion

    #region 内部方法

    #region 初始化

    /// <summary>
    /// Finds the scroll view and panel on this object or its parent whenever they are missing, and
    /// returns true only when panel, scroll view and childRoot are all available; every public
    /// entry checks it. On first discovery it subscribes OnDragFinish, records the origin position
    /// and pivot, and adds a SpringPanel, which MoveTo and _OnDragFinish look up. The bar's change
    /// handler is replaced with OnBarChange on each call.
    /// </summary>
    protected bool CacheComponent() {
        if (!m_scroller)
        {
            m_scroller = GetComponent<UIScrollView>() ?? transform.parent.GetComponent<UIScrollView>();
            if (m_scroller)
            {
                m_scroller.onDragFinished += OnDragFinish;
                m_orginPos = (m_scroller != null) ? m_scroller.transform.localPosition : Vector3.zero;
                pivot = m_scroller.contentPivot;

                NGUITools.AddMissingComponent<SpringPanel>(m_scroller.gameObject);
            }else
            {
                print(transform.parent.GetComponent<UIScrollView>());
                print("000000000000");
            }
    
        }

        if (!m_panel)
        {
            m_panel = GetComponent<UIPanel>() ?? transform.parent.GetComponent<UIPanel>();
            m_orginClipOffset = m_panel ? m_panel.clipOffset : Vector2.zero;
        }

        if (!childRoot)
        {
            // Slots default to being direct children of this object.
            childRoot = transform;
        }
        if (scrollBar)
        {
            EventDelegate.Set(scrollBar.onChange, OnBarChange);
        }
        return m_panel && m_scroller && childRoot;
    }

    /// <summary>
    /// 排序子
    /// </summary>
    protected void SortChilds()
    {
        // Rebuilds m_childs from childRoot's children in hierarchy order. For a finite list the
        // first max children come first and the rest are deactivated and appended, then all are
        // laid out from the origin. E.g. max 2 with 4 children: slots 0 and 1 stay as found, 2 and
        // 3 are hidden, and ResetChildPosition reactivates slot 2 since max >= 2.
        if (CacheComponent())
        {
            //清空
            m_childs.Clear();
            m_childs = new List<Transform>();

            List<Transform> _childs = new List<Transform>();
            int count = childRoot.childCount;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    Transform child = childRoot.GetChild(i);
                    if (child)
                    {
                        // Temporary names, replaced with data indices when the slots are laid out
                        // below.
                        child.name = (i+1).ToString();
                        if (isLoop() || i < max)
                        {
                            m_childs.Add(child);
                        }
                        else
                        {
                            _childs.Add(child);
                            child.gameObject.SetActive(false);
                        }
                    }
                }
                if (_childs.Count > 0)
                {
                    m_childs.AddRange(_childs);

                }
                _childs.Clear();
                if (m_childs.Count > 0)
                {
                    ResetChildPosition(Vector3.zero);
                }
            }
        }
    }
    #endregion

    #region 归位

    /// <summary>
    /// 按要求重置孩子的位置
    /// </summary>
    protected void ResetChildPosition(Vector3 vector,bool needReset = true)
    {
        // Places slot i at vector plus i*spacing*direction along the axis and renames it with the
        // data index at that spot, so with a zero vector each slot is named after its own i.
        // Finite lists show only slots 0 to max; with needReset the scroll view is then reset
        // through ResetPanel.
        if (m_childs.Count > 0)
        {
            int childCount = m_childs.Count;
            bool isLoop = this.isLoop();
            for (int i = 0; i < childCount; ++i)
            {
                Transform t = m_childs[i];
                int totalSize = spacing * i * direction;
                t.localPosition = vector + new Vector3(horizontal ? totalSize : 0, horizontal ? 0 : totalSize, 0);

                if (!t.gameObject.activeSelf)
                {
                    //循环列表 先激活
                    //普通列表 在max的索引以内才激活
                    if (isLoop || max >= i)
                    {
                        t.gameObject.SetActive(true);
                    }
                }
                //如果非循环列表 且超出索引
                if (!isLoop && max < i)
                {
                    //关掉
                    t.gameObject.SetActive(false);
                }

                //行列方向矫正
                int index = direction * ((m_scroller.movement == UIScrollView.Movement.Vertical) ? Mathf.RoundToInt(t.localPosition.y / spacing) : Mathf.RoundToInt(t.localPosition.x / spacing));
                // The name is how other methods find an item by data index, so it must stay in
                // step with the position.
                t.gameObject.name = index.ToString();
            }

            if (needReset)
            {
                ResetPanel();
            }
        }
    }

    /// <summary>
    /// 移动所有child
    /// </summary>
    protected void MoveChildTo(Vector3 offset, bool imm = true, SpringPosition.OnFinished finish = null)
    {
        // Shifts every slot by -offset. When immediate, each slot's SpringPosition is started and
        // disabled first so it cannot pull the slot back; otherwise each slot springs with
        // strength 8 and finish is hooked to the last slot only.
        if (m_childs.Count > 0)
        {
            int count = m_childs.Count;
            for (int i = 0; i < count; ++i)
            {
                Transform t = m_childs[i];
                if (!imm)
                {
                    SpringPosition sp = SpringPosition.Begin(t.gameObject, t.localPosition - offset, 8);
                    if (i >= count -1)
                    {
                        sp.onFinished = () =>
                        {
                            if(finish != null)
                            {
                                finish();
                            }
                        };
                    }
                }
                else
                {
                    SpringPosition sp = SpringPosition.Begin(t.gameObject, Vector3.zero, 8);
                    sp.enabled = false;
                    t.localPosition -= offset;
                }
            }
        }
    }

    /// <summary>
    /// 重置面板
    /// </summary>
    protected void ResetPanel() {
        // Resets the scroll view for the number of visible slots, then sets sideLimit and the bar.
        // Without pivotFromScroll, content shorter than the clip area is centred, and longer
        // content keeps the saved pivot and is restricted to bounds, or during Reduce aligned by
        // the highest visible index.
        if(m_childs.Count > 0)
        {
            // Visible slots: all in a looping list or when max covers every slot, otherwise max+1.
            // E.g. max 2 with 5 slots gives 3 and a length of 3*spacing.
            int childCount = isLoop() || max >= (m_childs.Count - 1) ? m_childs.Count : max + 1;
            int totalSize = spacing * (childCount);
            if (totalSize >= 0)
            {
                if (pivotFromScroll)
                {
                    m_scroller.ResetPosition();
                }
                else
                {
                    if (totalSize < GetClipSize())
                    {
                        // The current pivot is saved before switching to Center so the other
                        // branch can restore it.
                        pivot = m_scroller.contentPivot;
                        m_scroller.contentPivot = UIWidget.Pivot.Center;
                        m_scroller.ResetPosition();
                    }
                    else
                    {
                        m_scroller.contentPivot = pivot;
                        if (!_isReduce)
                        {
                            m_scroller.RestrictWithinBounds(false, horizontal, !horizontal);
                        }
                        else
                        {
                            int imax = 0, imin = 0;
                            GetMaxAndMinIndex(ref imin, ref imax);
                            CenterOrConstrain(imax, false, null, true);
                        }
                    }
                }
            }
            // Same half-item-past-the-end limit as in Add; max 9 with spacing 100 gives 950.
            childCount = (max + 1) * spacing - spacing / 2;
            if (!isLoop())
            {
                m_scroller.sideLimit = new Vector3(childCount, childCount, 0);
            } else
            {
                m_scroller.sideLimit = new Vector3(int.MaxValue, int.MaxValue, 0);
            }
            UpdateScrollBar();
        }
    }

    /// <summary>
    /// Index range of active slots captured by MoveTo before it moves.
    /// </summary>
    int _lastMax = 0, _lastMin = 0;

    /// <summary>
    /// 居中
    /// </summary>
    /// <param name="index"></param>
    /// <param name="center"></param>
    /// <param name="action"></param>
    protected void CenterOrConstrain(int index,bool center = false,CAction action = null,bool isReduce = false,bool imm = false)
    {
        // Finds the item named with the data index and either centres on it or keeps it against a
        // panel side through C2S. For a finite list longer than its slots, a target at or past
        // _lastMax goes to the trailing edge (Right when horizontal with direction 1) and an
        // earlier one to the leading edge; a list that fits uses the leading edge, a reduce the
        // trailing edge. Without a matching item, action is still invoked.
        Transform t = childRoot.Find(index.ToString());
        if (t)
        {
            if (center)
            {
                C2S.CenterOn(m_panel, t, horizontal, !horizontal, action);
            }
            else
            {
                UIWidget.Pivot mPivot = UIWidget.Pivot.Center;
                if (!isReduce)
                {
                    if (max > m_childs.Count -1)
                    {
                        if (index >= _lastMax)
                        {
                            mPivot = horizontal ? !_isReduce && direction > 0 ? UIWidget.Pivot.Right : UIWidget.Pivot.Left : !_isReduce && direction > 0 ? UIWidget.Pivot.Top : UIWidget.Pivot.Bottom;
                        }
                        else
                        {
                            mPivot = horizontal ? !_isReduce && direction > 0 ? UIWidget.Pivot.Left : UIWidget.Pivot.Right : !_isReduce && direction > 0 ? UIWidget.Pivot.Bottom : UIWidget.Pivot.Top;
                        }
                    }
                    else
                    {
                        mPivot = horizontal ? direction > 0 ? UIWidget.Pivot.Left : UIWidget.Pivot.Right : direction > 0 ? UIWidget.Pivot.Bottom : UIWidget.Pivot.Top;
                    }
                }
                else
                {
                    mPivot = horizontal ? direction > 0 ? UIWidget.Pivot.Right : UIWidget.Pivot.Left : direction > 0 ? UIWidget.Pivot.Top : UIWidget.Pivot.Bottom;
                }

                if(keepSidePivot >= 0)
                {  
                    C2S.KeepToTheSide(m_panel, t.gameObject,(UIWidget.Pivot)keepSidePivot, () =>
                    {
                        if (action != null) action();
                    }, imm,false);
                    keepSidePivot = -1;
                }
                else
                {
                    C2S.KeepToTheSide(m_panel, t.gameObject, mPivot, action, imm, true);
                    keepSidePivot = -1;
                }
            }
        }
        else if (action != null)
        {
            action();
        }
    }
    #endregion

    #region 刷新回调
    /// <summary>
    /// Reports every slot through UpdateItem, optionally after a Wrap, so names and
    /// onInitializeItem match current positions; does nothing while m_enableRefresh is off or there
    /// are no slots.
    /// </summary>
    public void RefreshData(bool wrap = false)
    {
        if (CacheComponent() && m_enableRefresh && m_childs.Count > 0)
        {
            if (wrap)
            {
                Wrap();
            }
            for (int i = 0, imax = m_childs.Count; i < imax; ++i)
            {
                UpdateItem(m_childs[i], i);
            }
        }
    }

    protected void OnPanelMove(UIPanel panel)
    {
        if (m_enableWrap) 
        {
            Wrap();
        }

        if (m_enableBar)
        {
            UpdateScrollBar();
        }
    }

    /// <summary>
    /// 滑动来滑动
    /// </summary>
    protected void OnBarChange()
    {
        // Maps the vertical bar's value back to a panel position, the inverse of UpdateScrollBar.
        // E.g. max 10, spacing 100, clip height 400: half clip less half item is 150, the range
        // 1000-150-150 = 700, and value 0.5 places the panel at y = 500 with clipOffset y = -500.
        if (UIProgressBar.current == scrollBar && !horizontal)
        {
            // Bar updates are off so that OnPanelMove, if raised by this move, does not write back
            // into the bar being dragged.
            m_enableBar = false;
            //同滚动函数UpdateScrollBar
            float _max = max * spacing;
            float boundsSize = GetClipSize() * 0.5f - spacing * 0.5f;
            float oldN = boundsSize;
            float oldP = _max - boundsSize;
            _max = (oldP - oldN);
 
            _max = _max * scrollBar.value + boundsSize;
            // horizontal is always false here, so x keeps the panel's current x.
            Vector3 pos = new Vector3(horizontal ? -_max : m_panel.transform.localPosition.x, !horizontal ? _max : m_panel.transform.localPosition.y);
            m_panel.transform.localPosition = pos;
            m_panel.clipOffset = -pos;
            m_enableBar = true;
        }
    }

    /// <summary>
    /// 更新滑动条
    /// </summary>
    protected void UpdateScrollBar()
    {
        // Vertical lists only: bar size is clip height over max*spacing, and the value is the clip
        // offset past the first half-clip over the scrollable range. With the numbers above, size
        // is 0.4 and clipOffset y -500 gives (500-150)/700 = 0.5.
        if (scrollBar && !horizontal)
        {
            float _max = max * spacing;

            scrollBar.barSize = GetClipSize() / _max;
            float boundsSize = GetClipSize() * 0.5f - spacing * 0.5f;
            float oldN = boundsSize;
            float oldP = _max - boundsSize;
            _max = (oldP - oldN);
            boundsSize = Math.Abs(horizontal ? m_panel.clipOffset.x : m_panel.clipOffset.y) - boundsSize;
            scrollBar.Set(boundsSize / _max, false);
        }
    }

    /// <summary>
    /// 包裹
    /// </summary>
    protected void Wrap()
    {
        // Recycles slots around the clip centre. The slots span spacing*count; a slot further than
        // half of that from the centre is moved by the full span to the other end if its new index
        // lies in [min, max] or the list loops. E.g. spacing 100, 5 slots: half is 250, so a slot
        // at x = 300 with the centre at 0 goes to -200.
        float eachWidthOrHeight = spacing * m_childs.Count * 0.5f;
        // Panel corners converted to childRoot space so they compare with slot positions; corners
        // 0 and 2 are opposite, so their midpoint is the clip centre.
        Vector3[] corners = m_panel.worldCorners;
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = corners[i];
            v = childRoot.InverseTransformPoint(v);
            corners[i] = v;
        }

        Vector3 center = Vector3.Lerp(corners[0], corners[2], 0.5f);
        bool allWithinRange = true;
        float ext2 = eachWidthOrHeight * 2f;
        bool isLoop = this.isLoop();
        if (horizontal)
        {
      
            for (int i = 0, imax = m_childs.Count; i < imax; ++i)
            {
                Transform t = m_childs[i];
                // An inactive slot means a finite list shorter than its slots; wrapping stops and
                // the scroll view is restricted.
                if (!t.gameObject.activeSelf)
                {
                    allWithinRange = false;
                    break;
                }
                Vector3 localPos = t.localPosition;
                float distance = localPos.x - center.x;
                if (distance > eachWidthOrHeight)
                {
                    localPos.x -= ext2;
                    distance = localPos.x - center.x;
                    int index = direction * Mathf.RoundToInt(localPos.x / spacing);
                    if (isLoop || (min <= index && index <= max))
                    {
                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (distance < -eachWidthOrHeight)
                {
                    localPos.x += ext2;
                    distance = localPos.x - center.x;
                    int index = direction * Mathf.RoundToInt(localPos.x / spacing);
                    if (isLoop || (min <= index && index <= max))
                    {
                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (isFrist) {
                    UpdateItem(t, i);
                } else {
                    // A slot near the centre whose index lies outside [min, max], as after max
                    // shrank, is moved by the full span back toward the range.
                    int index = direction * Mathf.RoundToInt(localPos.x / spacing);
                    if (!isLoop)
                    {
                        if (index > max) {
                            localPos.x -= direction * ext2;
                        } else if(index < min)
                        {
                            localPos.x += direction * ext2;
                        } else
                        {
                            // Index already valid: nothing to do for this slot.
                            continue;
                        }

                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                }
  
            }
        }
        else
        {
            // Same rules on the y axis.
            for (int i = 0, imax = m_childs.Count; i < imax; ++i)
            {
                Transform t = m_childs[i];
                if (!t.gameObject.activeSelf)
                {
                    allWithinRange = false;
                    break;
                }
                Vector3 localPos = t.localPosition;
                float distance = localPos.y - center.y;
                if (distance > eachWidthOrHeight)
                {
                    localPos.y -= ext2;
                    distance = localPos.y - center.y;
                    int index = direction * Mathf.RoundToInt(localPos.y / spacing);
                    if (isLoop || (min <= index && index <= max))
                    {
                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (distance < -eachWidthOrHeight)
                {
                    localPos.y += ext2;
                    distance = localPos.y - center.y;
                    int index = direction * Mathf.RoundToInt(localPos.y / spacing);
                    if (isLoop || (min <= index && index <= max))
                    {
                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                    else
                    {
                        allWithinRange = false;
                    }
                }
                else if (isFrist) {
                    UpdateItem(t, i);
                } else {
                    int index = direction * Mathf.RoundToInt(localPos.y / spacing);
                    if (!isLoop)
                    {
  
                        if (index > max)
                        {
                            localPos.y -= direction * ext2;
                        }
                        else if (index < min)
                        {
                            localPos.y += direction * ext2;
                        }
                        else
                        {
                            continue;
                        }
                        t.localPosition = localPos;
                        UpdateItem(t, i);
                    }
                }
            }
        }

        // Restriction stays off while every slot could wrap, so the list scrolls freely, and turns
        // on at the ends of a finite list; bounds are invalidated because slots moved.
        m_scroller.restrictWithinPanel = !allWithinRange;
        m_scroller.InvalidateBounds();
    }

    /// <summary>
    /// Renames the item with the data index at its position and raises onInitializeItem; virtual so
    /// a subclass can override it. E.g. direction -1, spacing 100, x = -300 gives the name 3.
    /// </summary>
    protected virtual void UpdateItem(Transform item, int index)
    {
        int childIndex = direction * ((m_scroller.movement == UIScrollView.Movement.Vertical) ? Mathf.RoundToInt(item.localPosition.y / spacing) : Mathf.RoundToInt(item.localPosition.x / spacing));
        item.gameObject.name = childIndex.ToString();
        if (onInitializeItem != null)
        {
            onInitializeItem(item.gameObject, index,childIndex);
        }
    }
    #endregion

    #region 取值
    /// <summary>
    /// 获取当前裁剪区域的大小/宽或高
    /// </summary>
    /// <returns></returns>
    protected float GetClipSize() {
       // Width (z) or height (w) of the panel's base clip region.
       return horizontal? m_panel.baseClipRegion.z : m_panel.baseClipRegion.w;
    }
    /// <summary>
    /// 获取当前裁剪区域的左上角坐标
    /// </summary>
    /// <returns></returns>
    protected float GetClipOffset() {
        return horizontal ? m_panel.clipOffset.x : m_panel.clipOffset.y;
    }
    #endregion

    /// <summary>
    /// True only while Reduce runs; MoveTo passes it to CenterOrConstrain, and ResetPanel uses it
    /// to align by the last index instead of restricting.
    /// </summary>
    bool _isReduce;
    /// <summary>
    /// 判断是否是循环列表
    /// </summary>
    /// <returns></returns>
    protected bool isLoop() {
        // Loop marker is min and max both -1; max of -1 with min 0 is a finite list.
        return min == max && max == -1;
    }

    /// <summary>
    /// 获取第一个和最后一个索引
    /// </summary>
    protected void GetMaxAndMinIndex(ref int min, ref int max)
    {
        // Scans active slots and parses their names as data indices, which must be integers as
        // ResetChildPosition and UpdateItem write them. With no slots the arguments are left as
        // they are; with slots but none active they come back as int.MaxValue and int.MinValue.
        if (m_childs.Count > 0)
        {
            min = int.MaxValue;
            max = int.MinValue;
            for (int i = 0; i < m_childs.Count; ++i)
            {
                if (m_childs[i].gameObject.activeSelf)
                {
                    int index = int.Parse(m_childs[i].name);
                    if (index < min)
                    {
                        min = index;
                    }
                    if (index > max)
                    {
                        max = index;
                    }
                }
            }
        }
    }

    protected void OnDragFinish()
    {
        // Restarts the check each time a drag ends, so only the latest drag reports.
        if (enabled)
        {
            StopAllCoroutines();
            StartCoroutine(_OnDragFinish());
        }
    }

    protected IEnumerator _OnDragFinish()
    {
        // A plain value yields for one frame before the spring is checked.
        yield return 2;
        SpringPanel sp = m_scroller.GetComponent<SpringPanel>();
        if (sp && sp.enabled)
        {
            // While the panel is still springing, OnMoveEnd is deferred to the spring's
            // onFinishedAlway callback.
            sp.onFinishedAlway = OnMoveEnd;
        }else
        {
            OnMoveEnd();
        }
    }
    
    /// <summary>
    /// Raises onMoveEnd and toggles the buttons: preBtn shows when C2S.CalculateOffset for the
    /// leading edge gives x &gt;= 1 or y &lt;= -1, and nextBtn when the trailing edge's offset
    /// gives x &lt;= -1 or y &gt;= 1.
    /// </summary>
    private void OnMoveEnd()
    {
        if (onMoveEnd != null) onMoveEnd();
        if (preBtn)
        {
            Vector3 offset = C2S.CalculateOffset(m_panel, m_panel.gameObject, horizontal ? UIWidget.Pivot.Left : UIWidget.Pivot.Top);
            preBtn.SetActive((offset.x >= 1 && horizontal) || (offset.y <=-1 && !horizontal));

        }
        if(nextBtn)
        {
            Vector3 offset = C2S.CalculateOffset(m_panel, m_panel.gameObject, horizontal ? UIWidget.Pivot.Right : UIWidget.Pivot.Bottom);
            nextBtn.SetActive((offset.x <= -1 && horizontal) || (offset.y >= 1 && !horizontal));

        }
    }

    /// <summary>
    /// 重新定位
    /// </summary>
    /// <param name="refresh"></param>
    /// <param name="wrap"></param>
    public void Reposition(bool refresh = false, bool wrap = false)
    {
        // Lighter reset than ReInit: restores origin position and clip offset, re-sorts and lays
        // out the slots, and optionally refreshes; it leaves pivot, movement, bar and clip
        // callback as they are.
        if (CacheComponent())
        {
            //重置滚动面板和裁剪区域
            m_scroller.transform.localPosition = m_orginPos;
            m_panel.clipOffset = m_orginClipOffset;
            needReposition = true;
            if (gameObject.activeInHierarchy)
            {
                m_scroller.RestrictWithinBounds(true);
                needReposition = false;
            }

            //校正子物体
            SortChilds();
            if (refresh)
            {
                RefreshData(wrap);
            }
        }
    }

    /// <summary>
    /// 储存滑动区域大小
    /// </summary>
    /// <returns></returns>
    public Vector2 GetListSize()
    {
        // Size of all widgets under the panel in its own space.
        return NGUIMath.CalculateRelativeWidgetBounds(m_panel.transform, true).size;
    }

    /// <summary>
    /// 储存滑动区域大小偏移
    /// </summary>
    /// <returns></returns>
    public Vector2 CaluOffset()
    {
        // How far content exceeds the clip area per axis, with both softness margins added. E.g.
        // content 800 tall, clip height 400, softness y 4 gives 408.
        Vector2 offsetSize = GetListSize();
        offsetSize = offsetSize - new Vector2(m_panel.baseClipRegion.z, m_panel.baseClipRegion.w) + 2 * m_panel.clipSoftness;
        return offsetSize;
    }

    /// <summary>
    /// Finds the offset that brings bounds, in panel space, inside the clip area on the allowed
    /// axes. When immediate, it moves the panel by it and stops any spring; otherwise it starts a
    /// SpringPanel of strength 30 with finish attached and returns without calling finish. With no
    /// move needed, or after an immediate move, finish runs before returning; z is dropped.
    /// </summary>
    public static Vector2 ConstrainToPanel(UIPanel panel, Bounds bounds,bool imm, bool horizontal,bool vertical, SpringPanel.OnFinished finish = null)
    {
        Vector3 pos = Vector3.zero;
        if (panel)
        {
            Transform panelTransform = panel.transform;

            // Choose the coordinates based on the scaled-to-panel values instead of world position
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            float adjustment = 1f;
            // Unclipped panels work in root-adjusted pixels, so bounds are scaled down and the
            // offset scaled back up.
            if (panel.clipping == UIDrawCall.Clipping.None)
            {
                adjustment = panel.root.pixelSizeAdjustment;
            }
            if (adjustment != 1f)
            {
                min /= adjustment;
                max /= adjustment;
            }
            pos = panel.CalculateConstrainOffset(min, max) * adjustment;
            if (!horizontal) pos.x = 0;
            if (!vertical) pos.y = 0;
            pos.z = 0;

            if (pos.sqrMagnitude > 0f)
            {
                if (imm)
                {
                    // clipOffset moves opposite to the panel so the clip area stays in place while
                    // the content shifts.
                    panelTransform.localPosition += pos;
                    Vector4 cr = panel.clipOffset;
                    cr.x -= pos.x;
                    cr.y -= pos.y;
                    panel.clipOffset = cr;

                    SpringPanel sp = panel.GetComponent<SpringPanel>();
                    if (sp != null)
                    {
                        sp.enabled = false;
                    }
                }
                else
                {
                    SpringPanel sp = SpringPanel.Begin(panel.cachedGameObject, panelTransform.localPosition + pos, 30);
                    if(finish != null)
                    {
                        sp.onFinished = finish;
                    }
                    return pos;
                }
            }
        }
        if (finish != null)
        {
            finish();
        }
        return pos;
    }

    public static Vector2 ConstrainToPanel(UIPanel panel, GameObject go, bool imm, bool horizontal, bool vertical)
    {
        // Returns zero when the panel or go is missing; otherwise uses the bounds of go's widgets
        // relative to the panel, with no finish callback.
        if (panel == null || !go)
            return Vector2.zero;
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, go.transform);
        return ConstrainToPanel(panel, bounds, imm, horizontal, vertical);
    }
    #endregion
}
