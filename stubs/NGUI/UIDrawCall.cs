// Stand-in for NGUI's UIDrawCall: one batch of widgets of a panel sharing a material/texture.
// Only the state is kept (render queue, texture, active list); no mesh, no renderer.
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

    public Texture mainTexture;
    public int renderQueue;
    internal Object key;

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
        dc.key = key;
        dc.mainTexture = w.mainTexture;
        dc.name = "_UIDrawCall [" + (dc.mainTexture != null ? dc.mainTexture.name : key.name) + "]";
        activeList.Add(dc);
        return dc;
    }

    /// <summary>Returns the draw call to the pool.</summary>
    public static void Release(UIDrawCall dc)
    {
        if (dc == null || !activeList.Remove(dc)) return;
        dc.key = null;
        dc.mainTexture = null;
        inactiveList.Add(dc);
    }
}
