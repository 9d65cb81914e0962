// Stand-in for NGUI's SpringPanel and SpringPosition: each frame (Update) they move a clipped
// panel (transform and clip offset) or a transform a share of the way to a target, stop on
// arrival and call their finished callbacks (SpringPanel also this project's onFinishedAlway).
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    /// <summary>Called on arrival; reset by every Begin.</summary>
    public OnFinished onFinished;
    /// <summary>This project's own: called on every arrival, kept across Begin calls.</summary>
    public OnFinished onFinishedAlway;

    UIPanel mPanel;
    UIScrollView mDrag;

    /// <summary>Starts (or retargets) the spring of the panel on go towards the local position pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    protected virtual void Update() { AdvanceTowardsPosition(); }

    protected virtual void AdvanceTowardsPosition()
    {
        if (mPanel == null) { mPanel = GetComponent<UIPanel>(); mDrag = GetComponent<UIScrollView>(); }
        Transform trans = transform;
        Vector3 before = trans.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        trans.localPosition = after;
        Vector3 offset = after - before;
        if (mPanel != null)
        {
            Vector2 co = mPanel.clipOffset;
            co.x -= offset.x;
            co.y -= offset.y;
            mPanel.clipOffset = co;
        }
        if (mDrag != null) mDrag.UpdateScrollbars(false);
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
        if (onFinishedAlway != null) onFinishedAlway();
    }
}

public class SpringPosition : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace;
    /// <summary>Refresh the scroll bars of the scroll view above while moving.</summary>
    public bool updateScrollView;
    public OnFinished onFinished;

    UIScrollView mSv;

    /// <summary>Starts (or retargets) the spring of go towards the local position pos.</summary>
    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPosition sp = NGUITools.AddMissingComponent<SpringPosition>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.worldSpace = false;
        if (!sp.enabled) sp.enabled = true;
        return sp;
    }

    protected virtual void Update()
    {
        Transform trans = transform;
        Vector3 before = worldSpace ? trans.position : trans.localPosition;
        Vector3 after = NGUIMath.SpringLerp(before, target, strength, Time.deltaTime);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        if (worldSpace) trans.position = after; else trans.localPosition = after;
        if (updateScrollView)
        {
            if (mSv == null) mSv = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mSv != null) mSv.UpdateScrollbars(true);
        }
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }
}
