// Stand-in for NGUI's UIDragDropItem: an item that follows drags (the item itself or a clone),
// reports start / move / release / end through virtual methods that subclasses override, and
// goes back to its original parent on release.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
    public enum Restriction { None, Horizontal, Vertical, PressAndHold }

    public Restriction restriction = Restriction.None;
    public bool cloneOnDrag;
    public float pressAndHoldDelay = 1f;
    public bool interactable = true;

    protected Transform mTrans;
    protected Transform mParent;
    protected bool mPressed;
    protected bool mDragging;
    protected float mPressTime;
    protected UICamera.MouseOrTouch mTouch;

    protected virtual void Awake() { mTrans = transform; }

    protected virtual void OnPress(bool isPressed)
    {
        if (!interactable) return;
        mPressed = isPressed;
        if (isPressed)
        {
            mTouch = UICamera.currentTouch;
            mPressTime = Time.time;
        }
    }

    protected virtual void OnDragStart()
    {
        if (!interactable || !enabled) return;
        if (restriction == Restriction.PressAndHold && Time.time - mPressTime < pressAndHoldDelay) return;
        if (mTouch == null) mTouch = UICamera.currentTouch;
        if (restriction == Restriction.Horizontal && mTouch != null && Mathf.Abs(mTouch.totalDelta.x) < Mathf.Abs(mTouch.totalDelta.y)) return;
        if (restriction == Restriction.Vertical && mTouch != null && Mathf.Abs(mTouch.totalDelta.y) < Mathf.Abs(mTouch.totalDelta.x)) return;
        StartDragging();
    }

    /// <summary>Starts dragging this item, or a clone of it with cloneOnDrag.</summary>
    public virtual void StartDragging()
    {
        if (mDragging) return;
        if (cloneOnDrag)
        {
            GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
            clone.transform.localPosition = transform.localPosition;
            UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
            if (item != null)
            {
                item.cloneOnDrag = false;
                item.mTrans = clone.transform;
                item.mTouch = mTouch;
                item.mPressed = true;
                item.StartDragging();
            }
            return;
        }
        mDragging = true;
        if (mTrans == null) mTrans = transform;
        mParent = mTrans.parent;
        OnDragDropStart();
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (!mDragging || !interactable) return;
        OnDragDropMove(delta * UIRoot.GetPixelSizeAdjustment(gameObject));
    }

    protected virtual void OnDragEnd()
    {
        if (!interactable || !mDragging) return;
        mDragging = false;
        OnDragDropRelease(UICamera.hoveredObject);
    }

    protected virtual void OnDragDropStart() { }

    /// <summary>Moves the item by delta (local units).</summary>
    protected virtual void OnDragDropMove(Vector2 delta)
    {
        mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
    }

    /// <summary>Puts the item back under its original parent, then ends the drag.</summary>
    protected virtual void OnDragDropRelease(GameObject surface)
    {
        if (mParent != null && mTrans.parent != mParent) mTrans.parent = mParent;
        NGUITools.MarkParentAsChanged(gameObject);
        OnDragDropEnd();
    }

    /// <summary>A clone destroys itself at the end of its drag.</summary>
    protected virtual void OnDragDropEnd() { }
}
