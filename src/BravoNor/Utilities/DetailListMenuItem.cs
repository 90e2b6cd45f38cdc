/*
 * Menu item that, when selected, builds a vertically scrolling panel of text lines from its
 * DetailListDebugEntryNode and hands it to the renderer to display as the entry's details. The
 * hierarchy runs from root to scroll rect to masked viewport to a content panel whose height
 * follows its children, so lines beyond the visible area can be scrolled to. Each detail string
 * becomes a centred, word-wrapped, auto-sized TextMeshPro label. A new hierarchy is built on every
 * selection.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
    public class DetailListMenuItem : BaseMenuItem
    {
        public DetailListMenuItem(GameObject itemParent, GameObject menuLevelParent, DetailListDebugEntryNode entryNode, UguiDebugMenuRenderer debugMenuRenderer) : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer, null)
        {
        }

        public override void OnSelected()
        {
            base.OnSelected();

            GameObject listDetailsMenu = new GameObject("Node List Details");
            UguiDebugMenuRenderer.AddFillParentRectTransform(listDetailsMenu);

            GameObject scrollRectGameObject = new GameObject("Scroll Rect");
            ScrollRect scrollRect = scrollRectGameObject.AddComponent<ScrollRect>();
            // Only vertical scrolling is allowed, and the higher sensitivity makes the scroll
            // wheel move faster.
            scrollRect.horizontal = false;
            scrollRect.vertical = true;
            scrollRect.scrollSensitivity = 30f;

            // Passing false keeps local values instead of world position, so the fill-parent rect
            // applies relative to the new parent.
            scrollRectGameObject.transform.SetParent(listDetailsMenu.transform, false);
            UguiDebugMenuRenderer.AddFillParentRectTransform(scrollRectGameObject);

            GameObject viewPort = new GameObject("ViewPort");
            viewPort.transform.SetParent(scrollRectGameObject.transform, false);
            RectTransform viewPortRectTransform = UguiDebugMenuRenderer.AddFillParentRectTransform(viewPort);
            scrollRect.viewport = viewPortRectTransform;
            Image viewPortImage = viewPort.AddComponent<Image>();
            // The almost transparent image gives the Mask the Graphic it needs and acts as a
            // raycast target, so drags on empty space still scroll.
            viewPortImage.color = new Color(0f, 0f, 0f, 0.01f);
            viewPort.AddComponent<Mask>();

            GameObject panelGameObject = new GameObject("Panel");
            panelGameObject.transform.SetParent(viewPort.transform, false);
            RectTransform panelRectTransform = UguiDebugMenuRenderer.AddFillParentRectTransform(panelGameObject);
            ContentSizeFitter contentFiller = panelGameObject.AddComponent<ContentSizeFitter>();
            // PreferredSize makes the panel as tall as its stacked details, and the scroll rect
            // scrolls over that height.
            contentFiller.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

            VerticalLayoutGroup detailListLayoutGroup = panelGameObject.AddComponent<VerticalLayoutGroup>();
            detailListLayoutGroup.childAlignment = TextAnchor.UpperCenter;
            // Sizes scale with ScreenScale; for example, with ScreenScale 2 the gap is 2 units and
            // the fonts range from 20 to 48.
            detailListLayoutGroup.spacing = 1f * DebugMenuRenderer.ScreenScale;
            detailListLayoutGroup.childForceExpandWidth = false;
            detailListLayoutGroup.childForceExpandHeight = false;

            scrollRect.content = panelRectTransform;

            LayoutElement scrollRectLayoutElement = scrollRectGameObject.AddComponent<LayoutElement>();
            // Keeps the scroll area at least as wide as one menu layer when a layout group sizes
            // it.
            scrollRectLayoutElement.minWidth = DebugMenuRenderer.MenuLayerWidth;

            // The cast relies on the constructor having received a DetailListDebugEntryNode.
            foreach (string detail in ((DetailListDebugEntryNode)EntryNode).GetDetails())
            {
                CreateDetail(panelGameObject, detail);
            }

            DebugMenuRenderer.DisplayEntryDetails(listDetailsMenu);
        }

        private void CreateDetail(GameObject parent, string detail)
        {
            GameObject detailGameObject = new GameObject($"Detail: {detail}");
            detailGameObject.transform.SetParent(parent.transform, false);
            RectTransform detailRectTransform = detailGameObject.AddComponent<RectTransform>();
            // Width is fixed at the item width, and height starts at the minimum item height.
            detailRectTransform.sizeDelta = new Vector2(DebugMenuRenderer.MenuItemWidth, DebugMenuRenderer.MenuItemMinHeight);

            TextMeshProUGUI detailTextMeshProUgui = detailGameObject.AddComponent<TextMeshProUGUI>();
            detailTextMeshProUgui.text = detail;
            detailTextMeshProUgui.fontSizeMin = 10f * DebugMenuRenderer.ScreenScale;
            detailTextMeshProUgui.fontSizeMax = 24f * DebugMenuRenderer.ScreenScale;
            detailTextMeshProUgui.fontSize = 24f * DebugMenuRenderer.ScreenScale;
            // Auto-sizing shrinks long text from 24 down to 10 (times ScreenScale) before letting
            // it overflow.
            detailTextMeshProUgui.enableAutoSizing = true;
            detailTextMeshProUgui.OverflowMode = TextOverflowModes.Overflow;
            detailTextMeshProUgui.enableWordWrapping = true;
            detailTextMeshProUgui.alignment = TextAlignmentOptions.Center;
            detailTextMeshProUgui.color = UguiDebugMenuStyle.DefaultTextColor;
            detailTextMeshProUgui.fontStyle = FontStyles.Normal;
        }
    }
}
