// Stand-in for NGUI's UIScrollView with this project's sideLimit: moves a clipped panel's content
// (transform one way, clip offset the other), drag and momentum, restriction of the content to
// the clip region (springing back or at once), content-pivot reset and scroll bar sync.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public enum DragEffect { None, Momentum, MomentumAndSpring }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public DragEffect dragEffect = DragEffect.MomentumAndSpring;
    public bool restrictWithinPanel = true;
    public bool disableDragIfFits;
    public float momentumAmount = 35f;
    public float dampenStrength = 9f;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
    /// <summary>This project's limit on how far the clip offset may go from 0 on x and y while
    /// dragging and coasting (no limit by default).</summary>
    public Vector3 sideLimit = new Vector3(float.MaxValue, float.MaxValue, 0f);
    /// <summary>Velocity of the coasting after a drag, in local units per second.</summary>
    public Vector3 currentMomentum = Vector3.zero;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    Transform mTrans;
    UIPanel mPanel;
    Bounds mBounds;
    bool mCalculatedBounds;
    bool mPressed;
    bool mDragStarted;
    bool mMoving;

    public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }
    Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

    /// <summary>Bounds of the content (the widgets under this object) in its own space.</summary>
    public virtual Bounds bounds
    {
        get
        {
            if (!mCalculatedBounds)
            {
                mCalculatedBounds = true;
                mBounds = NGUIMath.CalculateRelativeWidgetBounds(cachedTransform, cachedTransform);
            }
            return mBounds;
        }
    }

    public bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    public virtual bool shouldMoveHorizontally { get { return ContentExceeds(bounds.size.x, panel.finalClipRegion.z, panel.clipSoftness.x); } }
    public virtual bool shouldMoveVertically { get { return ContentExceeds(bounds.size.y, panel.finalClipRegion.w, panel.clipSoftness.y); } }

    bool ContentExceeds(float content, float view, float softness)
    {
        if (panel.clipping == UIDrawCall.Clipping.SoftClip) view -= softness * 2f;
        return Mathf.RoundToInt(content - view) > 0;
    }

    protected virtual bool shouldMove
    {
        get
        {
            if (!disableDragIfFits) return true;
            return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
        }
    }

    public void InvalidateBounds() { mCalculatedBounds = false; }

    public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

    /// <summary>Brings the content back inside the clip region: at once, or with a spring when not
    /// instant and the drag effect springs. True when it had to move.</summary>
    public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
    {
        if (panel == null) return false;
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!horizontal) constraint.x = 0f;
        if (!vertical) constraint.y = 0f;
        if (constraint.sqrMagnitude <= 0.1f) return false;

        if (!instant && dragEffect == DragEffect.MomentumAndSpring)
        {
            Vector3 pos = cachedTransform.localPosition + constraint;
            pos.x = Mathf.Round(pos.x);
            pos.y = Mathf.Round(pos.y);
            SpringPanel.Begin(gameObject, pos, 8f);
        }
        else
        {
            MoveRelative(constraint);
            if (Mathf.Abs(constraint.x) > 0.01f) currentMomentum.x = 0f;
            if (Mathf.Abs(constraint.y) > 0.01f) currentMomentum.y = 0f;
        }
        return true;
    }

    public void DisableSpring()
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Moves the content by relative (local units) while the clip region stays in place.</summary>
    public virtual void MoveRelative(Vector3 relative)
    {
        cachedTransform.localPosition += relative;
        Vector2 co = panel.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        panel.clipOffset = co;
        UpdateScrollbars(false);
    }

    /// <summary>Puts the content's pivot point (contentPivot) on the same point of the clip region.</summary>
    public void ResetPosition()
    {
        if (!NGUITools.GetActive(this)) return;
        mCalculatedBounds = false;
        Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
        SetDragAmount(pv.x, 1f - pv.y, false);
        SetDragAmount(pv.x, 1f - pv.y, true);
    }

    /// <summary>Scrolls so that x (0 left .. 1 right) and y (0 top .. 1 bottom) of the scrollable
    /// range is shown; a content smaller than the view lines up the same way.</summary>
    public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (panel == null) return;
        DisableSpring();
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 cr = panel.finalClipRegion;
        float hx = cr.z * 0.5f, hy = cr.w * 0.5f;
        if (panel.clipping == UIDrawCall.Clipping.SoftClip)
        {
            hx -= panel.clipSoftness.x;
            hy -= panel.clipSoftness.y;
        }
        float left = b.min.x + hx, right = b.max.x - hx;
        float bottom = b.min.y + hy, top = b.max.y - hy;
        Vector3 move = Vector3.zero;
        if (canMoveHorizontally) move.x = Mathf.Round(cr.x - Mathf.Lerp(left, right, x));
        if (canMoveVertically) move.y = Mathf.Round(cr.y - Mathf.Lerp(top, bottom, y));
        cachedTransform.localPosition += move;
        Vector2 co = panel.clipOffset;
        co.x -= move.x;
        co.y -= move.y;
        panel.clipOffset = co;
        if (updateScrollbars) UpdateScrollbars(false);
    }

    /// <summary>Shows the visible part of the content on the scroll bars (value and bar size).</summary>
    public virtual void UpdateScrollbars(bool recalculateBounds)
    {
        if (panel == null || (horizontalScrollBar == null && verticalScrollBar == null)) return;
        if (recalculateBounds) mCalculatedBounds = false;
        Bounds b = bounds;
        Vector4 cr = panel.finalClipRegion;
        if (horizontalScrollBar != null) UpdateBar(horizontalScrollBar, b.min.x, b.max.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f, false);
        if (verticalScrollBar != null) UpdateBar(verticalScrollBar, b.min.y, b.max.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f, true);
    }

    static void UpdateBar(UIProgressBar bar, float contentMin, float contentMax, float viewMin, float viewMax, bool inverted)
    {
        float content = contentMax - contentMin, view = viewMax - viewMin;
        float value = 0f, size = 1f;
        if (content > view && content > 0f)
        {
            value = inverted ? (contentMax - viewMax) / (content - view) : (viewMin - contentMin) / (content - view);
            size = view / content;
        }
        UIScrollBar sb = bar as UIScrollBar;
        if (sb != null) sb.barSize = size;
        bar.Set(Mathf.Clamp01(value), false);
    }

    /// <summary>Called with the press state of whatever drags this view (UIDragScrollView style).</summary>
    public void Press(bool pressed)
    {
        if (pressed)
        {
            if (!shouldMove) return;
            mPressed = true;
            mDragStarted = false;
            currentMomentum = Vector3.zero;
            DisableSpring();
            return;
        }
        if (!mPressed) return;
        mPressed = false;
        if (restrictWithinPanel && panel.clipping != UIDrawCall.Clipping.None)
            RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
        if (mDragStarted)
        {
            mDragStarted = false;
            if (onDragFinished != null) onDragFinished();
        }
    }

    /// <summary>Drags by a screen-pixel delta, filtered by the movement axes.</summary>
    public void Drag(Vector2 delta)
    {
        if (!mPressed)
        {
            if (!shouldMove) return;
            mPressed = true;
            DisableSpring();
        }
        if (!mDragStarted)
        {
            mDragStarted = true;
            if (onDragStarted != null) onDragStarted();
        }
        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
        float adj = root != null ? root.pixelSizeAdjustment : 1f;
        Vector3 offset = new Vector3(delta.x * adj, delta.y * adj, 0f);
        if (movement == Movement.Horizontal) offset.y = 0f;
        else if (movement == Movement.Vertical) offset.x = 0f;
        else if (movement == Movement.Custom) offset = new Vector3(offset.x * customMovement.x, offset.y * customMovement.y, 0f);

        float dt = Time.deltaTime > 0f ? Time.deltaTime : 1f / 30f;
        currentMomentum = Vector3.Lerp(currentMomentum, offset / dt * (momentumAmount / 35f), 0.67f);
        MoveLimited(offset);
        if (restrictWithinPanel && dragEffect != DragEffect.MomentumAndSpring && panel.clipping != UIDrawCall.Clipping.None)
            RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
    }

    /// <summary>MoveRelative, with the move cut where the clip offset would pass sideLimit.</summary>
    void MoveLimited(Vector3 offset)
    {
        Vector2 co = panel.clipOffset;
        float nx = Mathf.Clamp(co.x - offset.x, -sideLimit.x, sideLimit.x);
        float ny = Mathf.Clamp(co.y - offset.y, -sideLimit.y, sideLimit.y);
        offset.x = co.x - nx;
        offset.y = co.y - ny;
        MoveRelative(offset);
    }

    /// <summary>Coasts on the momentum after release, then springs back inside the bounds.</summary>
    protected virtual void LateUpdate()
    {
        if (mPressed || panel == null) return;
        if (currentMomentum.sqrMagnitude > 0.01f)
        {
            mMoving = true;
            Vector3 offset = NGUIMath.SpringDampen(ref currentMomentum, dampenStrength, Time.deltaTime);
            MoveLimited(offset);
            if (restrictWithinPanel && panel.clipping != UIDrawCall.Clipping.None)
            {
                if (dragEffect == DragEffect.MomentumAndSpring) { if (RestrictWithinBounds(false, canMoveHorizontally, canMoveVertically)) currentMomentum = Vector3.zero; }
                else RestrictWithinBounds(true, canMoveHorizontally, canMoveVertically);
            }
            if (onMomentumMove != null) onMomentumMove();
        }
        else
        {
            currentMomentum = Vector3.zero;
            if (mMoving)
            {
                mMoving = false;
                if (onStoppedMoving != null) onStoppedMoving();
            }
        }
    }

    void OnPress(bool pressed) { Press(pressed); }
    void OnDrag(Vector2 delta) { Drag(delta); }
}
