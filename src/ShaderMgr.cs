/*
 * Sets colors on renderers through one shared, lazily created MaterialPropertyBlock instead of
 * through their materials.
 */
using UnityEngine;

public class ShaderMgr  {

    private static MaterialPropertyBlock mMaterialPB;

    private static MaterialPropertyBlock materialPB
    {
        get
        {
            if(mMaterialPB == null)
            {
                mMaterialPB = new MaterialPropertyBlock();
            }
            return mMaterialPB;
        }
    }

    public static void SetColor(Renderer renderer,string propertyName,Color color)
    {
        if(renderer == null)
        {
            return;
        }
        // The renderer's current block is read in first, so other properties already set on it
        // survive; a null renderer is ignored.
        renderer.GetPropertyBlock(materialPB);
        materialPB.SetColor(propertyName, color);
        renderer.SetPropertyBlock(materialPB);
    }

    public static void SetColor(Renderer renderer, int propertyID, Color color)
    {
        if (renderer == null)
        {
            return;
        }
        renderer.GetPropertyBlock(materialPB);
        materialPB.SetColor(propertyID, color);
        renderer.SetPropertyBlock(materialPB);
    }
}
