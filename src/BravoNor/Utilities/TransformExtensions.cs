/*
 * Transform helpers: the world-space midpoint between two transforms, and a single call that
 * stretches a RectTransform over its parent.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace BravoNor.Utilities
{
    public static class TransformExtensions
    {
        public static Vector3 Midpoint(this Transform transform, Transform target)
        {
            Vector3 offset = transform.position - target.position;
            // Subtracting half the offset gives the average position; for example, (0,0,0) and
            // (2,4,0) give (1,2,0).
            return transform.position - offset * 0.5f;
        }
        
        public static void SetAnchorFill([CanBeNull] this RectTransform rectTransform)
        {
            if (rectTransform == null)
            {
                return;
            }
            
            // Anchors at the parent's corners plus zero offsets make the rect fill its parent
            // exactly.
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.offsetMax = rectTransform.offsetMin = Vector2.zero;
        }
    }
}
