// Stand-in for the Unity engine's RectTransform and RectTransformUtility: anchors, pivot and size
// computed against the parent's rect, as the UI layout does; nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        public enum Axis { Horizontal = 0, Vertical = 1 }

        public delegate void ReapplyDrivenProperties(RectTransform driven);

        public static event ReapplyDrivenProperties reapplyDrivenProperties;

        private Vector2 anchorMinField = new Vector2(0.5f, 0.5f);
        private Vector2 anchorMaxField = new Vector2(0.5f, 0.5f);
        private Vector2 pivotField = new Vector2(0.5f, 0.5f);
        private Vector2 sizeDeltaField = new Vector2(100f, 100f);

        internal override void CopyValues(Transform other)
        {
            base.CopyValues(other);
            var r = other as RectTransform;
            if (r == null) return;
            anchorMinField = r.anchorMinField;
            anchorMaxField = r.anchorMaxField;
            pivotField = r.pivotField;
            sizeDeltaField = r.sizeDeltaField;
        }

        private Rect ParentRect
        {
            get
            {
                var p = parent as RectTransform;
                return p != null ? p.rect : new Rect(0f, 0f, 0f, 0f);
            }
        }

        // The point in the parent's space that anchoredPosition is measured from.
        private Vector2 AnchorReference
        {
            get
            {
                Rect pr = ParentRect;
                Vector2 a = new Vector2(Mathf.LerpUnclamped(anchorMinField.x, anchorMaxField.x, pivotField.x), Mathf.LerpUnclamped(anchorMinField.y, anchorMaxField.y, pivotField.y));
                return new Vector2(pr.x + pr.width * a.x, pr.y + pr.height * a.y);
            }
        }

        public Rect rect
        {
            get
            {
                Vector2 size = this.size;
                if (GetComponent<Canvas>() != null && !(parent is RectTransform)) size = new Vector2(Screen.width, Screen.height);
                return new Rect(-pivotField.x * size.x, -pivotField.y * size.y, size.x, size.y);
            }
        }

        private Vector2 size
        {
            get
            {
                Rect pr = ParentRect;
                return new Vector2(pr.width * (anchorMaxField.x - anchorMinField.x) + sizeDeltaField.x, pr.height * (anchorMaxField.y - anchorMinField.y) + sizeDeltaField.y);
            }
        }

        public Vector2 anchorMin { get { return anchorMinField; } set { KeepPosition(() => anchorMinField = value); } }
        public Vector2 anchorMax { get { return anchorMaxField; } set { KeepPosition(() => anchorMaxField = value); } }
        public Vector2 pivot { get { return pivotField; } set { KeepPosition(() => pivotField = value); } }
        public Vector2 sizeDelta { get { return sizeDeltaField; } set { sizeDeltaField = value; } }

        // Changing anchors or pivot keeps anchoredPosition, as the engine does.
        private void KeepPosition(Action change)
        {
            Vector2 ap = anchoredPosition;
            change();
            anchoredPosition = ap;
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 lp = localPosition; return new Vector2(lp.x, lp.y) - AnchorReference; }
            set { Vector2 r = AnchorReference; localPosition = new Vector3(value.x + r.x, value.y + r.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 a = anchoredPosition; return new Vector3(a.x, a.y, localPosition.z); }
            set { anchoredPosition = value; localPosition = new Vector3(localPosition.x, localPosition.y, value.z); }
        }

        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2.Scale(sizeDeltaField, pivotField); }
            set
            {
                Vector2 offset = value - (anchoredPosition - Vector2.Scale(sizeDeltaField, pivotField));
                sizeDeltaField -= offset;
                anchoredPosition += Vector2.Scale(offset, Vector2.one - pivotField);
            }
        }

        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2.Scale(sizeDeltaField, Vector2.one - pivotField); }
            set
            {
                Vector2 offset = value - (anchoredPosition + Vector2.Scale(sizeDeltaField, Vector2.one - pivotField));
                sizeDeltaField += offset;
                anchoredPosition += Vector2.Scale(offset, pivotField);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            int i = (int)axis;
            Rect pr = ParentRect;
            float parentSize = i == 0 ? pr.width : pr.height;
            Vector2 sd = sizeDeltaField;
            sd[i] = size - parentSize * (anchorMaxField[i] - anchorMinField[i]);
            sizeDeltaField = sd;
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Top || edge == Edge.Bottom ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            Vector2 min = anchorMinField, max = anchorMaxField;
            min[axis] = anchor;
            max[axis] = anchor;
            anchorMinField = min;
            anchorMaxField = max;
            Vector2 sd = sizeDeltaField;
            sd[axis] = size;
            sizeDeltaField = sd;
            Vector2 ap = anchoredPosition;
            ap[axis] = end ? -inset - size * (1f - pivotField[axis]) : inset + size * pivotField[axis];
            anchoredPosition = ap;
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.xMin, r.yMin, 0f);
            fourCornersArray[1] = new Vector3(r.xMin, r.yMax, 0f);
            fourCornersArray[2] = new Vector3(r.xMax, r.yMax, 0f);
            fourCornersArray[3] = new Vector3(r.xMax, r.yMin, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        public void ForceUpdateRectTransforms() { reapplyDrivenProperties?.Invoke(this); }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// With a camera, the point is taken at screen depth zero and only its z is replaced by the
        /// plane's, rather than being intersected with the rectangle's plane along the camera ray
        /// as in Unity.
        /// </summary>
        private static Vector3 ToWorld(Camera cam, Vector2 screenPoint, Transform plane)
        {
            if (cam == null) return new Vector3(screenPoint.x, screenPoint.y, plane != null ? plane.position.z : 0f);
            Vector3 p = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            if (plane != null) p.z = plane.position.z;
            return p;
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Always returns true, whereas Unity returns false when the camera ray misses the
            // rectangle's plane.
            localPoint = rect.InverseTransformPoint(ToWorld(cam, screenPoint, rect));
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ToWorld(cam, screenPoint, rect);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) { return RectangleContainsScreenPoint(rect, screenPoint, null); }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            Vector2 local;
            ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out local);
            return rect.rect.Contains(local);
        }

        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        /// <summary>
        /// Ignores the transform and the canvas and always rounds, whereas Unity returns the point
        /// unchanged when there is no canvas or the canvas is not pixel perfect.
        /// </summary>
        public static Vector2 PixelAdjustPoint(Vector2 point, Transform elementTransform, Canvas canvas) { return new Vector2(Mathf.Round(point.x), Mathf.Round(point.y)); }

        public static Bounds CalculateRelativeRectTransformBounds(Transform root, Transform child)
        {
            var corners = new Vector3[4];
            var rects = child.GetComponentsInChildren<RectTransform>();
            if (rects.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
            Vector3 min = Vector3.positiveInfinity, max = Vector3.negativeInfinity;
            foreach (var r in rects)
            {
                r.GetWorldCorners(corners);
                foreach (var c in corners)
                {
                    Vector3 p = root.InverseTransformPoint(c);
                    min = Vector3.Min(min, p);
                    max = Vector3.Max(max, p);
                }
            }
            var b = new Bounds();
            b.SetMinMax(min, max);
            return b;
        }

        public static Bounds CalculateRelativeRectTransformBounds(Transform trans) { return CalculateRelativeRectTransformBounds(trans, trans); }
    }
}
