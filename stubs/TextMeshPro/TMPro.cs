// Stand-in for TextMesh Pro (namespace TMPro): text components that keep their text and settings and
// draw nothing; with no glyphs laid out, no point falls on a link.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0x0, Bold = 0x1, Italic = 0x2, Underline = 0x4, LowerCase = 0x8, UpperCase = 0x10, SmallCaps = 0x20, Strikethrough = 0x40, Superscript = 0x80, Subscript = 0x100, Highlight = 0x200 }

    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
        Left = 513, Center = 514, Right = 516, Justified = 520,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196
    }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    [BlankPlaceholder]
    public class TextMeshProFont : ScriptableObject
    {
        public Material material { get; set; }
    }

    public struct TMP_LinkInfo
    {
        public TMP_Text textComponent;
        public int hashCode;
        public int linkIdFirstCharacterIndex;
        public int linkIdLength;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;
        public string link;
        public string param;
        internal string linkId;
        internal string linkText;

        public string GetLinkID() { return linkId ?? string.Empty; }

        public string GetLinkText() { return linkText ?? string.Empty; }
    }

    public class TMP_TextInfo
    {
        public TMP_Text textComponent;
        public int characterCount;
        public int wordCount;
        public int lineCount;
        public int linkCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private string textField = string.Empty;
        private readonly TMP_TextInfo info = new TMP_TextInfo();

        public virtual string text
        {
            get { return textField; }
            set { textField = value ?? string.Empty; }
        }

        public void SetText(string value) { text = value; }

        public void SetText(string format, float arg0) { text = FormatNumbers(format, arg0); }

        public void SetText(string format, float arg0, float arg1) { text = FormatNumbers(format, arg0, arg1); }

        public void SetText(string format, float arg0, float arg1, float arg2) { text = FormatNumbers(format, arg0, arg1, arg2); }

        // TextMesh Pro's own format: {0}, or {0:2} for two decimals.
        private static string FormatNumbers(string format, params float[] args)
        {
            return System.Text.RegularExpressions.Regex.Replace(format, @"\{(\d)(?::(\d))?\}", m =>
            {
                float v = args[int.Parse(m.Groups[1].Value)];
                return m.Groups[2].Success ? v.ToString("F" + m.Groups[2].Value) : v.ToString();
            });
        }

        public TextMeshProFont font { get; set; }
        public Material fontSharedMaterial { get; set; }
        /// <summary>
        /// This is the same object as fontSharedMaterial. In TextMesh Pro, reading fontMaterial
        /// makes and keeps an instance copy, so edits to it do not reach other texts that share the
        /// material.
        /// </summary>
        public Material fontMaterial { get { return fontSharedMaterial; } set { fontSharedMaterial = value; } }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode { get; set; }
        public TextOverflowModes OverflowMode { get { return overflowMode; } set { overflowMode = value; } }
        public bool hasChanged { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public bool richText { get; set; } = true;
        public bool isRightToLeftText { get; set; }
        public float characterSpacing { get; set; }
        public float lineSpacing { get; set; }
        public float paragraphSpacing { get; set; }
        public Vector4 margin { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public int maxVisibleLines { get; set; } = 99999;
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color outlineColor { get; set; }
        public float outlineWidth { get; set; }
        public bool isTextOverflowing { get { return false; } }
        public TMP_TextInfo textInfo { get { info.textComponent = this; return info; } }
        /// <summary>
        /// This is an estimate, not a layout. Width is half the font size per character, so "abc"
        /// at size 36 gives 54. Height is the size times the number of lines. Rich-text tags count
        /// as characters.
        /// </summary>
        public virtual float preferredWidth { get { return textField.Length * fontSize * 0.5f; } }
        public virtual float preferredHeight { get { return fontSize * textField.Split('\n').Length; } }
        public float renderedWidth { get { return preferredWidth; } }
        public float renderedHeight { get { return preferredHeight; } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(preferredWidth, preferredHeight, 0f)); } }

        public Vector2 GetPreferredValues() { return new Vector2(preferredWidth, preferredHeight); }

        public Vector2 GetPreferredValues(string value) { return new Vector2(value.Length * fontSize * 0.5f, fontSize * value.Split('\n').Length); }

        /// <summary>
        /// Does nothing, so textInfo keeps zero counts and no link info, where TextMesh Pro would
        /// fill them.
        /// </summary>
        public virtual void ForceMeshUpdate() { }

        public virtual void UpdateMeshPadding() { }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
    }

    public static class MaterialManager
    {
        // A stencil copy of the material; nothing is drawn, so it is a plain copy.
        public static Material GetStencilMaterial(Material baseMaterial, int stencilID)
        {
            // The stencilID is ignored and each call makes a new copy. TextMesh Pro instead
            // returns a shared material with that stencil set.
            return baseMaterial != null ? new Material(baseMaterial) : null;
        }

        public static void ReleaseStencilMaterial(Material stencilMaterial) { }
    }

    public static class TMP_TextUtilities
    {
        // No glyphs are laid out, so no point falls on a link.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) { return -1; }

        public static int FindIntersectingCharacter(TMP_Text text, Vector3 position, Camera camera, bool visibleOnly) { return -1; }

        public static int FindIntersectingWord(TMP_Text text, Vector3 position, Camera camera) { return -1; }

        // Without laid-out glyphs, a link covers the whole text's rect.
        public static void GetWorldSpaceRectForLink(TMP_Text text, int linkIndex, Camera camera, ref Rect rect)
        {
            var corners = new Vector3[4];
            text.rectTransform.GetWorldCorners(corners);
            rect = Rect.MinMaxRect(corners[0].x, corners[0].y, corners[2].x, corners[2].y);
        }
    }
}
