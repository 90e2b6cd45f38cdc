// Stand-in for the Unity engine's UI layout (UnityEngine.UI): layout elements, groups, fitters,
// CanvasScaler and GraphicRaycaster. They keep their settings; no layout pass moves the children.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement
    {
        void CalculateLayoutInputHorizontal();
        void CalculateLayoutInputVertical();
        float minWidth { get; }
        float preferredWidth { get; }
        float flexibleWidth { get; }
        float minHeight { get; }
        float preferredHeight { get; }
        float flexibleHeight { get; }
        int layoutPriority { get; }
    }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }

    public interface ILayoutGroup : ILayoutController { }

    public interface ILayoutSelfController : ILayoutController { }

    public interface ILayoutIgnorer { bool ignoreLayout { get; } }

    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        public virtual bool ignoreLayout { get; set; }
        public virtual float minWidth { get; set; } = -1f;
        public virtual float minHeight { get; set; } = -1f;
        public virtual float preferredWidth { get; set; } = -1f;
        public virtual float preferredHeight { get; set; } = -1f;
        public virtual float flexibleWidth { get; set; } = -1f;
        public virtual float flexibleHeight { get; set; } = -1f;
        public virtual int layoutPriority { get; set; } = 1;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
    }

    /// <summary>
    /// Sizes are fixed here: min 0, preferred the current rect size, flexible -1, and
    /// SetLayoutHorizontal, SetLayoutVertical and SetDirty do nothing, unlike Unity, where a layout
    /// group sizes itself from its children and places them.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        public RectOffset padding { get; set; } = new RectOffset();
        public TextAnchor childAlignment { get; set; }
        protected RectTransform rectTransform { get { return transform as RectTransform; } }

        protected List<RectTransform> rectChildren
        {
            get
            {
                var list = new List<RectTransform>();
                foreach (Transform t in transform)
                {
                    var r = t as RectTransform;
                    if (r == null || !r.gameObject.activeInHierarchy) continue;
                    var ignorer = r.GetComponent<ILayoutIgnorer>();
                    if (ignorer != null && ignorer.ignoreLayout) continue;
                    list.Add(r);
                }
                return list;
            }
        }

        public virtual float minWidth { get { return 0f; } }
        public virtual float preferredWidth { get { return rectTransform.rect.width; } }
        public virtual float flexibleWidth { get { return -1f; } }
        public virtual float minHeight { get { return 0f; } }
        public virtual float preferredHeight { get { return rectTransform.rect.height; } }
        public virtual float flexibleHeight { get { return -1f; } }
        public virtual int layoutPriority { get { return 0; } }
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
        protected void SetDirty() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        public float spacing { get; set; }
        public bool childForceExpandWidth { get; set; } = true;
        public bool childForceExpandHeight { get; set; } = true;
        public bool childControlWidth { get; set; } = true;
        public bool childControlHeight { get; set; } = true;
        public bool childScaleWidth { get; set; }
        public bool childScaleHeight { get; set; }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft = 0, UpperRight = 1, LowerLeft = 2, LowerRight = 3 }

        public enum Axis { Horizontal = 0, Vertical = 1 }

        public enum Constraint { Flexible = 0, FixedColumnCount = 1, FixedRowCount = 2 }

        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
        public Vector2 spacing { get; set; }
        public Constraint constraint { get; set; }
        public int constraintCount { get; set; } = 2;
    }

    /// <summary>
    /// Both SetLayout methods are empty, so the fit modes never resize the rect, unlike Unity,
    /// which sets it to the min or preferred size.
    /// </summary>
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode { Unconstrained = 0, MinSize = 1, PreferredSize = 2 }

        public FitMode horizontalFit { get; set; }
        public FitMode verticalFit { get; set; }
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    /// <summary>
    /// The aspect mode is stored but never applied; Unity resizes the rect to the ratio.
    /// </summary>
    public class AspectRatioFitter : UIBehaviour, ILayoutSelfController
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth, FitInParent, EnvelopeParent }

        public AspectMode aspectMode { get; set; }
        public float aspectRatio { get; set; } = 1f;
        public virtual void SetLayoutHorizontal() { }
        public virtual void SetLayoutVertical() { }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }

        public enum ScreenMatchMode { MatchWidthOrHeight = 0, Expand = 1, Shrink = 2 }

        public enum Unit { Centimeters, Millimeters, Inches, Points, Picas }

        public ScaleMode uiScaleMode { get; set; }
        public float scaleFactor { get; set; } = 1f;
        public float referencePixelsPerUnit { get; set; } = 100f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
        public Unit physicalUnit { get; set; } = Unit.Points;
        public float fallbackScreenDPI { get; set; } = 96f;
        public float defaultSpriteDPI { get; set; } = 96f;
        public float dynamicPixelsPerUnit { get; set; } = 1f;
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects { None = 0, TwoD = 1, ThreeD = 2, All = 3 }

        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }
        /// <summary>
        /// A world-space canvas with no camera gives null here, where Unity falls back to the main
        /// camera.
        /// </summary>
        public override Camera eventCamera { get { var c = GetComponent<Canvas>(); return c != null && c.renderMode != RenderMode.ScreenSpaceOverlay ? c.worldCamera : null; } }

        // Graphics under the point, nearest (last drawn) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Hits follow GetComponentsInChildren order, and ignoreReversedGraphics and
            // blockingObjects are never read; Unity sorts hits by graphic depth and applies both
            // settings.
            var hits = new List<Graphic>();
            foreach (var g in GetComponentsInChildren<Graphic>())
                if (g.raycastTarget && g.isActiveAndEnabled && RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, eventData.position, eventCamera))
                    hits.Add(g);
            for (int i = hits.Count - 1; i >= 0; i--)
                resultAppendList.Add(new RaycastResult { gameObject = hits[i].gameObject, module = this, index = resultAppendList.Count, screenPosition = eventData.position });
        }
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
        public static void MarkLayoutForRebuild(RectTransform rect) { }
    }

    public static class LayoutUtility
    {
        /// <summary>
        /// Only the first ILayoutElement on the object is read; Unity weighs all of them by
        /// layoutPriority.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect) { var e = rect.GetComponent<ILayoutElement>(); return e != null ? Mathf.Max(e.preferredWidth, e.minWidth) : 0f; }
        public static float GetPreferredHeight(RectTransform rect) { var e = rect.GetComponent<ILayoutElement>(); return e != null ? Mathf.Max(e.preferredHeight, e.minHeight) : 0f; }
        public static float GetMinWidth(RectTransform rect) { var e = rect.GetComponent<ILayoutElement>(); return e != null ? Mathf.Max(0f, e.minWidth) : 0f; }
        public static float GetMinHeight(RectTransform rect) { var e = rect.GetComponent<ILayoutElement>(); return e != null ? Mathf.Max(0f, e.minHeight) : 0f; }
    }
}
