// Stand-in for NGUI's UIBasicSprite, UISprite and UITexture: sprite type/fill state, the atlas
// sprite or texture a widget shows, and pixel-perfect sizing from the source. No mesh is built: a
// UITexture logs what it would show (a new texture, its alpha at each quarter step).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
    public enum Flip { Nothing, Horizontally, Vertically, Both }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected bool mInvert;
    [SerializeField] protected Flip mFlip = Flip.Nothing;

    public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }
    public FillDirection fillDirection { get { return mFillDirection; } set { if (mFillDirection != value) { mFillDirection = value; MarkAsChanged(); } } }
    public float fillAmount
    {
        get { return mFillAmount; }
        set { float v = Mathf.Clamp01(value); if (mFillAmount != v) { mFillAmount = v; MarkAsChanged(); } }
    }
    public bool invert { get { return mInvert; } set { if (mInvert != value) { mInvert = value; MarkAsChanged(); } } }
    public Flip flip { get { return mFlip; } set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } } }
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

    public bool isValid { get { return GetAtlasSprite() != null; } }

    public UISpriteData GetAtlasSprite()
    {
        return mAtlas != null && !string.IsNullOrEmpty(mSpriteName) ? mAtlas.GetSprite(mSpriteName) : null;
    }

    public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : null; } }
    public override Texture mainTexture { get { return mAtlas != null ? mAtlas.texture : null; } }

    /// <summary>Sliced and tiled sprites can't be smaller than their borders.</summary>
    public override int minWidth
    {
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
        SetDimensions(Mathf.RoundToInt((sp.width + sp.paddingLeft + sp.paddingRight) * ps),
                      Mathf.RoundToInt((sp.height + sp.paddingTop + sp.paddingBottom) * ps));
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Shader mShader;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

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
        set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
    }

    public override Shader shader
    {
        get { if (mMat != null) return mMat.shader; return mShader; }
        set { if (mShader != value) { mShader = value; MarkAsChanged(); } }
    }

    public override Object drawKey { get { Texture t = mainTexture; if (t != null) return t; return mMat; } }

    public Rect uvRect
    {
        get { return mRect; }
        set { if (mRect != value) { mRect = value; MarkAsChanged(); } }
    }

    /// <summary>Takes the texture's size.</summary>
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex != null && (mType == Type.Simple || mType == Type.Filled)) SetDimensions(tex.width, tex.height);
    }
}
