/*
 * Sizes the attached NGUI widget to fill the screen under its UIRoot. Start clears the widget's
 * anchor, sizes it to the root's manual design size and subscribes to screen resizes; on each
 * resize under a Fit root, the width is recomputed from the camera's pixel aspect, and keepAspect
 * picks which axis the aspect ratio follows.
 */
using UnityEngine;

public class CAutoFullScreen : MonoBehaviour
{
    //图片填充
    UIRoot root;
    UIWidget widget;
    Camera uiCamera;
    public bool keepAspect = true;

    [ContextMenu("Excute")]
    void Start()
    {
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        widget = GetComponent<UIWidget>();
        root = NGUITools.FindInParents<UIRoot>(gameObject);

        if (widget && root)
        {
            // Clearing the anchor stops it from overriding the dimensions set here and in
            // ScreenSizeChanged.
            widget.SetAnchor((GameObject)null);
            widget.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            widget.SetDimensions(root.manualWidth, root.manualHeight);
        }
        // The handler is added to the static resize event and removed in OnDestroy.
        UICamera.onScreenResize += ScreenSizeChanged;
        ScreenSizeChanged();
    }

    void OnDestroy()
    {
        UICamera.onScreenResize -= ScreenSizeChanged;
    }

    void ScreenSizeChanged()
    {
        if (root && root.constraint == UIRoot.Constraint.Fit)
        {
            Vector2 vector2 = NGUITools.screenSize;
            float screenAspect = vector2.x / vector2.y;
            float designAspect = (float)root.manualWidth / (float)root.manualHeight;
            if (keepAspect)
            {
                // Example: a 1280x720 design (1.78) on a 4:3 screen (1.33) is wider than the
                // screen, so the height drives the ratio.
                if (designAspect > screenAspect)
                {
                    widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                }
                else
                {
                    widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
                }
            }
            else
            {
                widget.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            }
            // Converts camera pixels to UI units: with activeHeight 720 and a 1440x1080 pixel
            // rect, the ratio is 0.667 and the width becomes 960.
            float ratio = (float)root.activeHeight / uiCamera.pixelRect.height;
            widget.SetDimensions((int)(uiCamera.pixelRect.width * ratio), root.activeHeight);
        }
    }

}
