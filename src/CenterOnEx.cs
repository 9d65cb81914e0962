/*
 * Centers this object in its scroll view, either through a UICenterOnChild in its parents or by
 * springing a clipping panel so the object lands at the panel's center.
 */
using UnityEngine;

public class CenterOnEx : UICenterOnClick
{
    public void CenterOn()
    {
        UICenterOnChild centerChild = NGUITools.FindInParents<UICenterOnChild>(gameObject);
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);

        if (centerChild != null)
        {
            if (centerChild.enabled)
                centerChild.CenterOn(transform);
        }

        else if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            UIScrollView sv = panel.GetComponent<UIScrollView>();
            // The negated local position moves the object to the panel origin; axes the scroll
            // view can't move keep their current position.
            Vector3 v = -panel.cachedTransform.InverseTransformPoint(transform.position);

            if (!sv.canMoveHorizontally) v.x = panel.cachedTransform.localPosition.x;
            if (!sv.canMoveVertically) v.y = panel.cachedTransform.localPosition.y;

            SpringPanel.Begin(panel.cachedGameObject, v, 6f);
        }
    }
}
