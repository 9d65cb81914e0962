// Stand-in for NGUI's UIDrawCall: one batch of widgets of a panel sharing a material/texture.
// Only the state is kept (render queue, materials, texture, depth range, active list); no mesh,
// no renderer.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : Object
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

    public delegate void OnRenderCallback(Material mat);
    public delegate void OnCreateDrawCall(UIDrawCall dc, MeshFilter filter, MeshRenderer ren);

    /// <summary>Draw calls in use by the enabled panels.</summary>
    public static readonly List<UIDrawCall> activeList = new List<UIDrawCall>();
    /// <summary>Released draw calls kept for reuse.</summary>
    public static readonly List<UIDrawCall> inactiveList = new List<UIDrawCall>();

    public UIPanel manager;
    public Material baseMaterial;
    /// <summary>The material the panel's onCreateMaterial made from the base one (else the base one).</summary>
    public Material dynamicMaterial;
    public Texture mainTexture;
    public Shader shader;
    public int renderQueue;
    public int sortingOrder;
    public int depthStart = int.MaxValue;
    public int depthEnd = int.MinValue;
    public int widgetCount;
    /// <summary>Kept for callers that hook it; nothing is rendered, so it is never invoked here.</summary>
    public OnRenderCallback onRender;
    internal Object key;

    public UIPanel panel { get { return manager; } }
    public Material material { get { return dynamicMaterial; } }
    public bool isClipped { get { return manager != null && manager.hasClipping; } }
    public int finalRenderQueue { get { return renderQueue; } }

    /// <summary>Takes a draw call from the pool (or makes one) for the panel, starting with widget w.</summary>
    public static UIDrawCall Create(UIPanel panel, UIWidget w, Object key)
    {
        UIDrawCall dc;
        if (inactiveList.Count > 0)
        {
            dc = inactiveList[inactiveList.Count - 1];
            inactiveList.RemoveAt(inactiveList.Count - 1);
        }
        else dc = new UIDrawCall();
        dc.manager = panel;
        dc.key = key;
        dc.baseMaterial = w.material;
        dc.mainTexture = w.mainTexture;
        dc.shader = w.shader;
        dc.dynamicMaterial = panel.onCreateMaterial != null ? panel.onCreateMaterial(w, dc.baseMaterial) : dc.baseMaterial;
        dc.depthStart = w.depth;
        dc.depthEnd = w.depth;
        dc.widgetCount = 0;
        dc.name = "_UIDrawCall [" + (dc.mainTexture != null ? dc.mainTexture.name : key.name) + "]";
        activeList.Add(dc);
        if (panel.onCreateDrawCall != null) panel.onCreateDrawCall(dc, null, null);
        return dc;
    }

    /// <summary>Returns the draw call to the pool.</summary>
    public static void Release(UIDrawCall dc)
    {
        if (dc == null || !activeList.Remove(dc)) return;
        dc.manager = null;
        dc.key = null;
        dc.baseMaterial = null;
        dc.dynamicMaterial = null;
        dc.mainTexture = null;
        dc.onRender = null;
        inactiveList.Add(dc);
    }

    public static void ClearAll()
    {
        for (int i = activeList.Count - 1; i >= 0; --i) Release(activeList[i]);
    }

    public static int Count(UIPanel panel)
    {
        int count = 0;
        for (int i = 0; i < activeList.Count; ++i) if (activeList[i].manager == panel) ++count;
        return count;
    }
}
