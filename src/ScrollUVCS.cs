/*
 * Each frame sets a material's main texture offset from elapsed game time times per-axis speeds,
 * which scrolls the texture.
 */
using UnityEngine;

public class ScrollUVCS : MonoBehaviour
{
    public float offsetX;
    public float offsetY;
    public Material material;
    public float scrollSpeed_X = 0.5f;
    public float scrollSpeed_Y = 0.5f;

    void Update()
    {
        // At 3 seconds with speed 0.5, the offset is 1.5, because it comes from total time rather
        // than a per-frame step.
        offsetX = (Time.time * scrollSpeed_X);
        offsetY = (Time.time * scrollSpeed_Y);
        if (material)
        {
            material.mainTextureOffset = new Vector2(offsetX, offsetY);
        }
    }
}
