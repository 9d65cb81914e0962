// Stand-in for NGUI's UILabel: text with font size, spacing, overflow handling (shrink, clamp,
// resize), effect and gradient settings, processed text and printed size from NGUIText's
// fixed-width glyph model, and the report of image symbols to NGUIText.GetExcuteBMSymbolCallBack.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
    public enum Modifier { None, ToUppercase, ToLowercase, Custom }

    public delegate string ModifierFunc(string s);

    public ModifierFunc customModifier;

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] UIFont mFont;
    [SerializeField] Font mTrueTypeFont;
    [SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] int mSpacingX;
    [SerializeField] int mSpacingY;
    [SerializeField] int mMaxLineCount;
    [SerializeField] bool mEncoding = true;
    [SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] Vector2 mEffectDistance = Vector2.one;
    [SerializeField] bool mApplyGradient;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
    [SerializeField] Modifier mModifier = Modifier.None;

    string mProcessedText = "";
    Vector2 mCalculatedSize = Vector2.zero;
    int mFinalFontSize;
    bool mHadSymbols;
    bool mProcessing;

    public string text
    {
        get { return mText; }
        set { if (value == null) value = ""; if (mText != value) { mText = value; MarkAsChanged(); } }
    }

    public int fontSize { get { return mFontSize; } set { value = Mathf.Clamp(value, 0, 256); if (mFontSize != value) { mFontSize = value; MarkAsChanged(); } } }
    public Font trueTypeFont { get { return mTrueTypeFont; } set { if (mTrueTypeFont != value) { mTrueTypeFont = value; MarkAsChanged(); } } }
    public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } } }
    public Effect effectStyle { get { return mEffectStyle; } set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } } }
    public Color effectColor { get { return mEffectColor; } set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } } }
    public Vector2 effectDistance { get { return mEffectDistance; } set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } } }
    public bool applyGradient { get { return mApplyGradient; } set { if (mApplyGradient != value) { mApplyGradient = value; MarkAsChanged(); } } }
    public Color gradientTop { get { return mGradientTop; } set { if (mGradientTop != value) { mGradientTop = value; MarkAsChanged(); } } }
    public Color gradientBottom { get { return mGradientBottom; } set { if (mGradientBottom != value) { mGradientBottom = value; MarkAsChanged(); } } }

    /// <summary>The text as laid out: modified, wrapped and cut to the lines that fit.</summary>
    public string processedText { get { return mProcessedText; } }

    /// <summary>
    /// In this stub a dynamic trueTypeFont supplies no material, and no texture on the next line.
    /// NGUI's UILabel takes both from that font when it is set.
    /// </summary>
    public override Material material { get { return mFont != null ? mFont.material : null; } }
    public override Texture mainTexture { get { return mFont != null ? mFont.texture : null; } }
    public override Object drawKey { get { Object k = base.drawKey; if (k != null) return k; return mTrueTypeFont; } }

    public NGUIText.Alignment effectiveAlignment
    {
        get
        {
            if (mAlignment != NGUIText.Alignment.Automatic) return mAlignment;
            float x = pivotOffset.x;
            return x < 0.25f ? NGUIText.Alignment.Left : (x > 0.75f ? NGUIText.Alignment.Right : NGUIText.Alignment.Center);
        }
    }

    /// <summary>Any change lays the text out again at once.</summary>
    public override void MarkAsChanged()
    {
        // Here the text is laid out again at once. NGUI's UILabel only flags the label for
        // processing and lays it out when it is next needed.
        base.MarkAsChanged();
        ProcessText();
    }

    /// <summary>Loads this label's settings into NGUIText.</summary>
    public void UpdateNGUIText()
    {
        NGUIText.fontSize = mFinalFontSize > 0 ? mFinalFontSize : mFontSize;
        // Here the scale is fixed at 1. For a bitmap font, NGUI's UILabel derives it from the
        // final size against the font's default size.
        NGUIText.fontScale = 1f;
        NGUIText.spacingX = mSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.rectWidth = mOverflow == Overflow.ResizeFreely ? 1000000 : mWidth;
        NGUIText.rectHeight = mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight ? 1000000 : mHeight;
        NGUIText.alignment = effectiveAlignment;
        NGUIText.encoding = mEncoding;
        NGUIText.symbolStyle = mSymbols;
        NGUIText.Update();
    }

    string ModifiedText()
    {
        switch (mModifier)
        {
            case Modifier.ToUppercase: return mText.ToUpperInvariant();
            case Modifier.ToLowercase: return mText.ToLowerInvariant();
            case Modifier.Custom: return customModifier != null ? customModifier(mText) ?? "" : mText;
        }
        return mText;
    }

    /// <summary>Wraps the text (shrinking the font until it fits for ShrinkContent), measures it,
    /// resizes the label for the resize modes and reports the symbols.</summary>
    public void ProcessText()
    {
        if (mProcessing) return;
        mProcessing = true;
        string text = ModifiedText();
        mFinalFontSize = mFontSize;
        if (mOverflow == Overflow.ShrinkContent)
        {
            for (int size = mFontSize; ; --size)
            {
                mFinalFontSize = Mathf.Max(size, 1);
                UpdateNGUIText();
                if (NGUIText.WrapText(text, out mProcessedText) || size <= 1) break;
            }
        }
        else
        {
            UpdateNGUIText();
            NGUIText.WrapText(text, out mProcessedText);
        }
        mCalculatedSize = NGUIText.CalculatePrintedSize(mProcessedText);

        if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
        {
            int w = mOverflow == Overflow.ResizeFreely ? Mathf.Max(minWidth, Mathf.CeilToInt(mCalculatedSize.x)) : mWidth;
            int h = Mathf.Max(minHeight, Mathf.CeilToInt(mCalculatedSize.y));
            if (w != mWidth || h != mHeight)
            {
                mWidth = w;
                mHeight = h;
                if (onChange != null) onChange();
            }
        }
        SendSymbols();
        mProcessing = false;
    }

    void SendSymbols()
    {
        NGUIText.OnExcuteBMSymbolCallBack cb = NGUIText.GetExcuteBMSymbolCallBack;
        if (cb == null) return;
        List<string> keys = new List<string>();
        List<Vector2> pos = new List<Vector2>();
        NGUIText.rectWidth = mWidth;
        NGUIText.GetSymbols(mProcessedText, keys, pos);
        if (keys.Count == 0 && !mHadSymbols) return;
        Vector4 d = drawingDimensions;
        float top = d.w - (mHeight - mCalculatedSize.y) * (1f - pivotOffset.y);
        for (int i = 0; i < pos.Count; ++i) pos[i] = new Vector2(d.x + pos[i].x, top + pos[i].y);
        mHadSymbols = keys.Count > 0;
        cb(gameObject, keys.Count > 0 ? keys.ToArray() : null, pos.ToArray());
    }
}
