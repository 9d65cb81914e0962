// Stand-in for NGUI's UIRoot: the virtual screen height (flexible or constrained to a manual
// size), the pixel size adjustment, and the root scale (2 / active height) kept up to date.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling { Flexible, Constrained, ConstrainedOnMobiles }
    public enum Constraint { Fit, Fill, FitWidth, FitHeight }

    public static readonly List<UIRoot> list = new List<UIRoot>();

    public Scaling scalingStyle = Scaling.Flexible;
    public int manualWidth = 1280;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
    public bool fitWidth;
    public bool fitHeight = true;
    public bool shrinkPortraitUI;

    /// <summary>Constrained on mobiles counts as constrained here (the game is a mobile one).</summary>
    public Scaling activeScaling { get { return scalingStyle == Scaling.ConstrainedOnMobiles ? Scaling.Constrained : scalingStyle; } }

    public Constraint constraint
    {
        get
        {
            if (fitWidth) return fitHeight ? Constraint.Fit : Constraint.FitWidth;
            return fitHeight ? Constraint.FitHeight : Constraint.Fill;
        }
    }

    /// <summary>Height of the screen in UI units.</summary>
    public int activeHeight
    {
        get
        {
            int sw = Mathf.Max(Screen.width, 1), sh = Mathf.Max(Screen.height, 1);
            if (activeScaling == Scaling.Flexible)
            {
                int h = sh;
                // On a portrait screen with shrinkPortraitUI, this stub multiplies the height by
                // width/height, which lowers it, and clamps afterwards. NGUI clamps first and then
                // divides by that ratio, which raises the height and so shrinks the UI.
                if (shrinkPortraitUI && sh > sw) h = Mathf.RoundToInt(h * (float)sw / sh);
                return Mathf.Clamp(h, minimumHeight, Mathf.Max(minimumHeight, maximumHeight));
            }
            float aspect = (float)sw / sh;
            float initial = (float)manualWidth / manualHeight;
            int byWidth = Mathf.RoundToInt(manualWidth / aspect);
            switch (constraint)
            {
                case Constraint.FitWidth: return byWidth;
                case Constraint.Fit: return aspect > initial ? manualHeight : byWidth;
                case Constraint.Fill: return aspect > initial ? byWidth : manualHeight;
                default: return manualHeight;
            }
        }
    }

    /// <summary>UI units per screen pixel.</summary>
    public float pixelSizeAdjustment { get { return GetPixelSizeAdjustment(Screen.height); } }

    public float GetPixelSizeAdjustment(int height)
    {
        height = Mathf.Max(2, height);
        if (activeScaling == Scaling.Constrained) return (float)activeHeight / height;
        if (height < minimumHeight) return (float)minimumHeight / height;
        if (height > maximumHeight) return (float)maximumHeight / height;
        return 1f;
    }

    public static float GetPixelSizeAdjustment(GameObject go)
    {
        UIRoot root = NGUITools.FindInParents<UIRoot>(go);
        return root != null ? root.pixelSizeAdjustment : 1f;
    }

    /// <summary>Scales the root so that the active height spans 2 world units.</summary>
    public void UpdateScale()
    {
        int h = activeHeight;
        if (h <= 0) return;
        float s = 2f / h;
        Vector3 ls = transform.localScale;
        if (Mathf.Abs(ls.x - s) > 1e-7f || Mathf.Abs(ls.y - s) > 1e-7f || Mathf.Abs(ls.z - s) > 1e-7f)
            transform.localScale = new Vector3(s, s, s);
    }

    protected virtual void Awake() { if (!list.Contains(this)) list.Add(this); }
    protected virtual void OnDestroy() { list.Remove(this); }
    protected virtual void Start() { UpdateScale(); }
    void Update() { UpdateScale(); }
}
