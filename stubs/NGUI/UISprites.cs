// Stand-in for NGUI's UIBasicSprite, UISprite and UITexture: sprite type/fill state, the atlas
// sprite or texture a widget shows, and pixel-perfect sizing from the source. No mesh is built: a
// UITexture logs what it would show (a new texture, its alpha at each quarter step).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }
    public float fillAmount
    {
        get { return mFillAmount; }
        set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { if (mAtlas != value) { mAtlas = value; MarkAsChanged(); } }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
    }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }
    public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } }

    /// <summary>Sliced and tiled sprites can't be smaller than their borders.</summary>
    public override int minWidth
    {
        // This stub adds the raw left and right borders. NGUI scales the borders by the atlas
        // pixel size, adds the sprite's padding and rounds an odd total up to even. minHeight
        // differs from NGUI in the same way.
        get { UISpriteData sp = GetAtlasSprite(); return (mType == Type.Sliced || mType == Type.Advanced) && sp != null ? Mathf.Max(2, sp.borderLeft + sp.borderRight) : 2; }
    }

    public override int minHeight
    {
        get { UISpriteData sp = GetAtlasSprite(); return (mType == Type.Sliced || mType == Type.Advanced) && sp != null ? Mathf.Max(2, sp.borderTop + sp.borderBottom) : 2; }
    }

    /// <summary>Simple and filled sprites take the sprite's size (padding included).</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        UISpriteData sp = GetAtlasSprite();
        if (sp == null || (mType != Type.Simple && mType != Type.Filled)) return;
        float ps = mAtlas.pixelSize;
        // NGUI also rounds an odd width or height up to even, and it sizes sliced or advanced
        // sprites that have no border this way too; this stub does neither.
        SetDimensions(Mathf.RoundToInt((sp.width + sp.paddingLeft + sp.paddingRight) * ps),
                      Mathf.RoundToInt((sp.height + sp.paddingTop + sp.paddingBottom) * ps));
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;

    public override Texture mainTexture
    {
        get { if (mTexture != null) return mTexture; return mMat != null ? mMat.mainTexture : null; }
        set { if (mTexture != value) { mTexture = value; MarkAsChanged(); if (value != null) Debug.Log(name + " shows a " + value.width + "x" + value.height + " texture"); } }
    }

    public override float alpha
    {
        get { return base.alpha; }
        set { float a = base.alpha; base.alpha = value; if (Step(a) != Step(value)) Debug.Log(name + " alpha " + value.ToString("0.00")); }
    }

    static int Step(float a) { return a <= 0f ? -1 : (int)(Mathf.Min(a, 1f) * 4); }

    public override Material material
    {
        get { return mMat; }
    }

    public override Object drawKey { get { Texture t = mainTexture; if (t != null) return t; return mMat; } }
}
