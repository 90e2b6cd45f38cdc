// Stand-in for the Unity engine's UI graphics (UnityEngine.UI): Graphic, Image, RawImage, Text, Mask,
// Outline and the mesh helpers. They hold their values and draw nothing.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Holds the state of UI graphics, masks and mesh effects without drawing. Graphic keeps its
    /// colour and material and runs the registered callbacks when the material changes,
    /// VertexHelper collects vertices and triangle indices, and Text estimates its preferred size
    /// from character and line counts.
    /// </summary>
    public interface IMaterialModifier { Material GetModifiedMaterial(Material baseMaterial); }

    public interface IMeshModifier { void ModifyMesh(VertexHelper verts); }

    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Color32 color;
        public Vector2 uv0;
        public Vector2 uv1;
        public Vector4 tangent;
        public static UIVertex simpleVert { get { return new UIVertex { color = Color.white, normal = Vector3.back, tangent = new Vector4(1f, 0f, 0f, -1f) }; } }
    }

    public class VertexHelper : IDisposable
    {
        private readonly List<UIVertex> verts = new List<UIVertex>();
        private readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return verts.Count; } }
        public int currentIndexCount { get { return indices.Count; } }
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddVert(Vector3 position, Color32 color, Vector2 uv0) { verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        public void AddUIVertexQuad(UIVertex[] verts)
        {
            int start = currentVertCount;
            foreach (var v in verts) AddVert(v);
            AddTriangle(start, start + 1, start + 2);
            AddTriangle(start + 2, start + 3, start);
        }

        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { verts[i] = vertex; }
        public void GetUIVertexStream(List<UIVertex> stream) { stream.Clear(); foreach (int i in indices) stream.Add(verts[i]); }
        public void Dispose() { Clear(); }
    }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        private Color colorField = Color.white;

        public static Material defaultGraphicMaterial { get; } = new Material((Shader)null);

        public virtual Color color { get { return colorField; } set { colorField = value; } }
        protected Material m_Material;

        public virtual Material material { get { return m_Material ?? defaultMaterial; } set { if (m_Material == value) return; m_Material = value; SetMaterialDirty(); } }
        public virtual Material materialForRendering { get { return material ?? defaultMaterial; } }
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Texture mainTexture { get { return null; } }
        public virtual bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Canvas canvas { get { return GetComponentInParent<Canvas>(); } }
        public CanvasRenderer canvasRenderer { get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
        public int depth { get { return -1; } }

        /// <summary>
        /// Layout and vertex dirtying do nothing, and material dirtying only runs the callbacks,
        /// unlike Unity, which also queues a canvas rebuild.
        /// </summary>
        public virtual void SetAllDirty() { SetLayoutDirty(); SetVerticesDirty(); SetMaterialDirty(); }
        public virtual void SetLayoutDirty() { }
        public virtual void SetVerticesDirty() { }
        public virtual void SetMaterialDirty() { materialDirty?.Invoke(); }

        private UnityEngine.Events.UnityAction materialDirty;

        public void RegisterDirtyMaterialCallback(UnityEngine.Events.UnityAction action) { materialDirty += action; }

        public void UnregisterDirtyMaterialCallback(UnityEngine.Events.UnityAction action) { materialDirty -= action; }
        public virtual void SetNativeSize() { }
        public virtual void Rebuild(CanvasUpdate update) { }
        protected virtual void OnPopulateMesh(VertexHelper vh) { vh.Clear(); }
        protected virtual void UpdateMaterial() { }
        protected virtual void UpdateGeometry() { }

        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { CrossFadeColor(targetColor, duration, ignoreTimeScale, useAlpha, true); }

        /// <summary>
        /// Sets the colour at once, ignoring duration and ignoreTimeScale, unlike Unity, which
        /// tweens it over the duration; CrossFadeAlpha below does the same.
        /// </summary>
        public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha, bool useRGB)
        {
            Color c = canvasRenderer.GetColor();
            canvasRenderer.SetColor(new Color(useRGB ? targetColor.r : c.r, useRGB ? targetColor.g : c.g, useRGB ? targetColor.b : c.b, useAlpha ? targetColor.a : c.a));
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.SetAlpha(alpha); }

        /// <summary>
        /// Ignores the screen point and camera, unlike Unity, which also checks raycast filters on
        /// the graphic and its parents.
        /// </summary>
        public virtual bool Raycast(Vector2 sp, Camera eventCamera) { return isActiveAndEnabled && raycastTarget; }

        public Vector2 PixelAdjustPoint(Vector2 point) { return point; }

        public Rect GetPixelAdjustedRect() { return rectTransform.rect; }
    }

    public enum CanvasUpdate { Prelayout = 0, Layout = 1, PostLayout = 2, PreRender = 3, LatePreRender = 4, MaxUpdateValue = 5 }

    public abstract class MaskableGraphic : Graphic, IMaterialModifier
    {
        public bool maskable { get; set; } = true;
        public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
        public virtual void RecalculateMasking() { }
        public virtual void RecalculateClipping() { }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        public enum FillMethod { Horizontal = 0, Vertical = 1, Radial90 = 2, Radial180 = 3, Radial360 = 4 }

        public enum OriginHorizontal { Left = 0, Right = 1 }

        public enum OriginVertical { Bottom = 0, Top = 1 }

        public enum Origin360 { Bottom = 0, Right = 1, Top = 2, Left = 3 }

        private float fill = 1f;

        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get { return overrideSpriteField ?? sprite; } set { overrideSpriteField = value; } }
        private Sprite overrideSpriteField;
        public Type type { get; set; }
        public bool preserveAspect { get; set; }
        public bool fillCenter { get; set; } = true;
        public FillMethod fillMethod { get; set; } = FillMethod.Radial360;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
        public bool fillClockwise { get; set; } = true;
        public int fillOrigin { get; set; }
        public float alphaHitTestMinimumThreshold { get; set; }
        public override Texture mainTexture { get { return overrideSprite != null ? overrideSprite.texture : null; } }
        public bool hasBorder { get { return sprite != null && sprite.border.sqrMagnitude > 0f; } }

        public override void SetNativeSize()
        {
            if (overrideSprite == null) return;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = overrideSprite.rect.size;
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public override Texture mainTexture { get { return texture; } }
    }

    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public class Text : MaskableGraphic
    {
        private string textField = string.Empty;

        public virtual string text { get { return textField; } set { textField = value ?? string.Empty; } }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public bool alignByGeometry { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
        public float lineSpacing { get; set; } = 1f;
        public HorizontalWrapMode horizontalOverflow { get; set; }
        public VerticalWrapMode verticalOverflow { get; set; }
        /// <summary>
        /// Rough estimates rather than font measurements as in Unity: width is half the font size
        /// per character, and height is font size times line spacing times line count, so "a\nb" at
        /// size 14 gives 28.
        /// </summary>
        public virtual float preferredWidth { get { return textField.Length * fontSize * 0.5f; } }
        public virtual float preferredHeight { get { return fontSize * lineSpacing * (1 + textField.Split('\n').Length - 1); } }
        public float pixelsPerUnit { get { return 1f; } }
    }

    public class Mask : UIBehaviour, IMaterialModifier
    {
        public bool showMaskGraphic { get; set; } = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public Graphic graphic { get { return GetComponent<Graphic>(); } }
        public virtual bool MaskEnabled() { return IsActive() && graphic != null; }
        public virtual Material GetModifiedMaterial(Material baseMaterial) { return baseMaterial; }
    }

    public class RectMask2D : UIBehaviour
    {
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
        public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
        public bool useGraphicAlpha { get; set; } = true;
        /// <summary>
        /// Adds no vertices here, so Shadow and Outline change nothing, unlike Unity, which adds
        /// offset copies of the mesh.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh) { }
    }

    public class Outline : Shadow { }
}

namespace UnityEngine.UI.Extensions
{
    // The UI extensions library is imported by name only; none of its types is used.
    internal static class NamespaceMarker { }
}
