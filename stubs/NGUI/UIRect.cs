// Stand-in for NGUI's UIRect: the base of widgets and panels (cached transform, root lookup,
// alpha chain, corners, anchor target). Anchors are kept as state only, they are not updated.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>The object this rect is anchored to (one target for all sides).</summary>
    public Transform anchorTarget;

    Transform mTrans;
    GameObject mGo;
    UIRoot mRoot;

    public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }
    public GameObject cachedGameObject { get { if (mGo == null) mGo = gameObject; return mGo; } }

    public UIRoot root { get { if (mRoot == null) mRoot = NGUITools.FindInParents<UIRoot>(cachedTransform); return mRoot; } }

    public abstract float alpha { get; set; }

    /// <summary>Corners in local space: bottom-left, top-left, top-right, bottom-right.</summary>
    public abstract Vector3[] localCorners { get; }
    public abstract Vector3[] worldCorners { get; }

    public virtual void SetAnchor(GameObject go) { anchorTarget = go != null ? go.transform : null; }

    /// <summary>Forgets the cached root (and, in widgets, the panel) after a reparenting.</summary>
    public virtual void ParentHasChanged() { mRoot = null; }

    protected Vector3[] ToWorld(Vector3[] local)
    {
        Transform t = cachedTransform;
        for (int i = 0; i < local.Length; ++i) local[i] = t.TransformPoint(local[i]);
        return local;
    }
}
