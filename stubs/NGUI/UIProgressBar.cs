// Stand-in for NGUI's UIProgressBar, UIScrollBar and UISlider: a 0..1 value (optionally in steps)
// shown by the foreground widget (fill amount of a filled sprite, else its width/height), the
// onChange callbacks with UIProgressBar.current set, and a scroll bar's bar size.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

    public delegate void OnDragFinished();

    public static UIProgressBar current;

    public int numberOfSteps;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected UIWidget mBG;
    [SerializeField] protected UIWidget mFG;
    [SerializeField] protected float mValue = 1f;
    [SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;

    protected int mFullSize = -1;

    protected bool isHorizontal { get { return mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft; } }

    public float value
    {
        get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
    }

    /// <summary>Changes the value (clamped, snapped to the steps); onChange runs only when notify is set.</summary>
    public void Set(float val, bool notify = true)
    {
        val = Mathf.Clamp01(val);
        if (numberOfSteps > 1) val = Mathf.Round(val * (numberOfSteps - 1)) / (numberOfSteps - 1);
        if (mValue == val) return;
        mValue = val;
        ForceUpdate();
        if (notify && current == null && EventDelegate.IsValid(onChange))
        {
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = null; }
        }
    }

    /// <summary>Shows the value on the foreground widget.</summary>
    public virtual void ForceUpdate()
    {
        if (mFG == null) return;
        UIBasicSprite sprite = mFG as UIBasicSprite;
        if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
        {
            sprite.fillAmount = value;
            return;
        }
        if (mFullSize < 0) mFullSize = isHorizontal ? mFG.width : mFG.height;
        int size = Mathf.RoundToInt(mFullSize * value);
        if (isHorizontal) mFG.width = size; else mFG.height = size;
    }

    protected virtual void Start() { ForceUpdate(); }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar
{
    [SerializeField] protected float mSize = 1f;

    /// <summary>Visible part of the content, 0..1.</summary>
    public float barSize
    {
        get { return mSize; }
        set { float v = Mathf.Clamp01(value); if (mSize != v) { mSize = v; ForceUpdate(); } }
    }

    /// <summary>The foreground (the handle) takes barSize of the background's length.</summary>
    public override void ForceUpdate()
    {
        if (mFG == null || mBG == null) return;
        if (isHorizontal) mFG.width = Mathf.RoundToInt(mBG.width * mSize);
        else mFG.height = Mathf.RoundToInt(mBG.height * mSize);
    }
}
