// Stand-in for NGUI's UIAtlas, UISpriteData, UIFont and BMSymbol: the sprite table of an atlas
// (rects, borders, padding), a bitmap font's material, and the image symbols that text can
// carry (with this project's own BMSymbol additions: index, symbolName, color, isTopAlignment, Set).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int x, y, width, height;
    public int borderLeft, borderRight, borderTop, borderBottom;
    public int paddingLeft, paddingRight, paddingTop, paddingBottom;

    public bool hasBorder { get { return (borderLeft | borderRight | borderTop | borderBottom) != 0; } }

    public void SetRect(int x, int y, int width, int height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public class UIAtlas : MonoBehaviour
{
    [SerializeField] Material material;
    [SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();
    [SerializeField] float mPixelSize = 1f;

    public Material spriteMaterial
    {
        get { return material; }
    }

    public Texture texture { get { return material != null ? material.mainTexture : null; } }

    public List<UISpriteData> spriteList { get { return mSprites; } }

    public float pixelSize { get { return mPixelSize; } }

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        for (int i = 0; i < mSprites.Count; ++i) if (mSprites[i].name == name) return mSprites[i];
        return null;
    }
}

public class UIFont : MonoBehaviour
{
    [SerializeField] Material mMat;
    [SerializeField] UIAtlas mAtlas;

    public Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : mMat; } }
    public Texture texture { get { Material m = material; return m != null ? m.mainTexture : null; } }
}

[System.Serializable]
public class BMSymbol
{
    public string sequence;
    public string spriteName;
    public int index;
    public string symbolName;
    public Color color = Color.white;
    public bool isTopAlignment;

    UISpriteData mSprite;
    bool mIsValid;
    int mLength;
    int mOffsetX, mOffsetY, mWidth, mHeight, mAdvance;
    Rect mUV;

    public int length { get { if (mLength == 0) mLength = sequence != null ? sequence.Length : 0; return mLength; } }
    public int offsetX { get { return mOffsetX; } }
    public int offsetY { get { return mOffsetY; } }
    public int width { get { return mWidth; } }
    public int height { get { return mHeight; } }
    public int advance { get { return mAdvance; } }
    public Rect uvRect { get { return mUV; } }

    public void MarkAsChanged() { mIsValid = false; mLength = 0; }

    /// <summary>Looks the sprite up in the atlas (once, until MarkAsChanged) and takes its size,
    /// padding offsets and uv rect. False when the atlas or sprite is missing.</summary>
    public bool Validate(UIAtlas atlas)
    {
        if (atlas == null) return false;
        if (!mIsValid)
        {
            if (string.IsNullOrEmpty(spriteName)) return false;
            mSprite = atlas.GetSprite(spriteName);
            if (mSprite == null) return false;
            Texture tex = atlas.texture;
            mUV = tex != null && tex.width > 0 && tex.height > 0
                ? new Rect((float)mSprite.x / tex.width, 1f - (float)(mSprite.y + mSprite.height) / tex.height, (float)mSprite.width / tex.width, (float)mSprite.height / tex.height)
                : new Rect(0f, 0f, 1f, 1f);
            mOffsetX = mSprite.paddingLeft;
            mOffsetY = mSprite.paddingTop;
            mWidth = mSprite.width;
            mHeight = mSprite.height;
            mAdvance = mSprite.paddingLeft + mSprite.width + mSprite.paddingRight;
            mIsValid = true;
        }
        return true;
    }

    /// <summary>Overrides the size and offsets (the advance follows the width).</summary>
    public void Set(int width, int height, int offsetX, int offsetY)
    {
        mWidth = width;
        mHeight = height;
        mOffsetX = offsetX;
        mOffsetY = offsetY;
        mAdvance = width;
    }
}
