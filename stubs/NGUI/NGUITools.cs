// Stand-in for NGUI's NGUITools: helpers to find components up the hierarchy, add children and
// widgets, compute depths, activate objects, and read the screen size.
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    public static T AddMissingComponent<T>(this GameObject go) where T : Component
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        return comp;
    }

    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go != null ? FindInParents<T>(go.transform) : null;
    }

    public static T FindInParents<T>(Transform trans) where T : Component
    {
        for (Transform t = trans; t != null; t = t.parent)
        {
            T comp = t.GetComponent<T>();
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>The camera drawing the given layer: a UICamera's camera first, then any camera.</summary>
    public static Camera FindCameraForLayer(int layer)
    {
        int mask = 1 << layer;
        for (int i = 0; i < UICamera.list.Count; ++i)
        {
            Camera cam = UICamera.list[i].cachedCamera;
            if (cam != null && (cam.cullingMask & mask) != 0) return cam;
        }
        Camera[] cams = Camera.allCameras;
        for (int i = 0; i < cams.Length; ++i)
            if ((cams[i].cullingMask & mask) != 0) return cams[i];
        return null;
    }

    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(parent, go);
        return go;
    }

    /// <summary>Instantiates the prefab under parent, with an identity local transform.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        Attach(parent, go);
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        go.name = typeof(T).Name;
        return go.AddComponent<T>();
    }

    static void Attach(GameObject parent, GameObject go)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.parent = parent.transform;
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>Adds a child widget; a depth of int.MaxValue means "above every widget under go".</summary>
    public static T AddWidget<T>(GameObject go, int depth = int.MaxValue) where T : UIWidget
    {
        if (depth == int.MaxValue) depth = CalculateNextDepth(go);
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName, int depth = int.MaxValue)
    {
        UISpriteData sp = atlas != null && !string.IsNullOrEmpty(spriteName) ? atlas.GetSprite(spriteName) : null;
        UISprite sprite = AddWidget<UISprite>(go, depth);
        sprite.type = sp != null && sp.hasBorder ? UIBasicSprite.Type.Sliced : UIBasicSprite.Type.Simple;
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
        if (sp != null && !sp.hasBorder) sprite.MakePixelPerfect();
        return sprite;
    }

    /// <summary>One more than the highest widget depth under go (0 when there is none).</summary>
    public static int CalculateNextDepth(GameObject go)
    {
        if (go == null) return 0;
        int depth = -1;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < widgets.Length; ++i) depth = Mathf.Max(depth, widgets[i].depth);
        return depth + 1;
    }

    public static int CalculateRaycastDepth(GameObject go)
    {
        UIWidget w = go != null ? go.GetComponent<UIWidget>() : null;
        if (w != null) return w.depth;
        if (go == null) return 0;
        UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0) return 0;
        int depth = int.MaxValue;
        for (int i = 0; i < widgets.Length; ++i) if (widgets[i].enabled) depth = Mathf.Min(depth, widgets[i].depth);
        return depth;
    }

    /// <summary>
    /// compatibilityMode is ignored in this stub, and only go itself is switched with SetActive;
    /// NGUI's version, when activating in compatibility mode, also activates the children one by
    /// one.
    /// </summary>
    public static void SetActive(GameObject go, bool state, bool compatibilityMode)
    {
        if (go == null) return;
        go.SetActive(state);
        if (state) MarkParentAsChanged(go);
    }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    /// <summary>Widgets under go forget their cached panel and root (call after reparenting).</summary>
    public static void MarkParentAsChanged(GameObject go)
    {
        UIRect[] rects = go.GetComponentsInChildren<UIRect>(true);
        for (int i = 0; i < rects.Length; ++i) rects[i].ParentHasChanged();
    }

    /// <summary>Destroys obj; a GameObject is first taken out of its parent.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        // This stub always calls Object.Destroy, which takes effect at the end of the frame;
        // NGUI's version uses DestroyImmediate when the application is not playing.
        Object.Destroy(obj);
    }
}
