/*
 * A debug menu row that adds a details view when selected. On top of the base selection, it builds
 * a scrollable half-screen panel, moves the GameObjects supplied by its entry node into that
 * panel, and hands the panel to the renderer's details area. The hierarchy is: container,
 * ScrollRect, masked viewport, then a content panel. A vertical layout group and a content size
 * fitter make that panel grow to fit its children.
 */
using UnityEngine;
using UnityEngine.UI;
namespace BravoNor.Utilities
{
	public class CanvasComponentsMenuItem : BaseMenuItem
	{
		public CanvasComponentsMenuItem(
			GameObject itemParent,
			GameObject menuLevelParent,
			DebugInputFieldCanvasComponent entryNode,
			UguiDebugMenuRenderer debugMenuRenderer
		) : base(itemParent, menuLevelParent, entryNode, debugMenuRenderer)
		{
		}

		public override void OnSelected()
		{
			// Base selection runs first, so any submenu is created and SelectedSignal is
			// dispatched before the details panel is built.
			base.OnSelected();

			GameObject detailContainerGameObject = new GameObject("Node List Details");
			UguiDebugMenuRenderer.AddTopLeftRectTransform(detailContainerGameObject).sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

            GameObject scrollRectGameObject = new GameObject("Scroll Rect");
            ScrollRect scrollRect = scrollRectGameObject.AddComponent<ScrollRect>();
            scrollRect.horizontal = false;
            scrollRect.vertical = true;
            scrollRect.scrollSensitivity = 30;
            scrollRectGameObject.transform.SetParent(detailContainerGameObject.transform, false);
            RectTransform scrollRectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(scrollRectGameObject);
            scrollRectTransform.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

            GameObject viewPortGameObject = new GameObject("ViewPort");
            viewPortGameObject.transform.SetParent(scrollRectGameObject.transform, false);
            RectTransform viewPortRectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(viewPortGameObject);
            viewPortRectTransform.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();
            scrollRect.viewport = viewPortRectTransform;

            Image viewPortImage = viewPortGameObject.AddComponent<Image>();
            // A nearly transparent image gives the Mask a graphic to clip against while staying
            // almost invisible.
            viewPortImage.color = new Color(0f, 0f, 0f, 0.01f);
            viewPortGameObject.AddComponent<Mask>();

            GameObject panelGameObject = new GameObject("Panel");
            panelGameObject.transform.SetParent(viewPortGameObject.transform, false);
            RectTransform panelRectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(panelGameObject);
            panelRectTransform.sizeDelta = UguiDebugMenuRenderer.HalfScreenSize();

            ContentSizeFitter panelContentSizeFitter = panelGameObject.AddComponent<ContentSizeFitter>();
            // Only the height follows the children's preferred size. The panel grows taller as
            // details are added, which lets the vertical-only scroll rect scroll.
            panelContentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

			var panelVerticalLayoutGroup = panelGameObject.AddComponent<VerticalLayoutGroup>();
			panelVerticalLayoutGroup.childAlignment = TextAnchor.UpperCenter;
			panelVerticalLayoutGroup.spacing = 1.0f * DebugMenuRenderer.ScreenScale;
			panelVerticalLayoutGroup.childForceExpandWidth = true;
			panelVerticalLayoutGroup.childForceExpandHeight = false;

            scrollRect.content = panelRectTransform;

			LayoutElement detailContainerLayoutElement = scrollRectGameObject.AddComponent<LayoutElement>();
			// This sets a minimum width of MenuLayerWidth for the scroll rect in any parent
			// layout.
			detailContainerLayoutElement.minWidth = DebugMenuRenderer.MenuLayerWidth;

			// The entry node must be a CanvasComponentDebugEntryNode; any other type makes this
			// cast throw.
			foreach (GameObject detail in ((CanvasComponentDebugEntryNode)EntryNode).GetObjects())
			{
				CreateDetail(panelGameObject, detail);
			}

            DebugMenuRenderer.DisplayEntryDetails(detailContainerGameObject);
		}

		private void CreateDetail(GameObject parent, GameObject detail)
		{
			// The name is built from the detail's ToString, which for a GameObject includes its
			// name.
			GameObject detailGameObject = new GameObject("Detail: " + detail);

			detailGameObject.transform.SetParent(parent.transform, false);
			RectTransform detailRectTransform = detailGameObject.AddComponent<RectTransform>();
			detailRectTransform.sizeDelta = new Vector2(DebugMenuRenderer.MenuItemWidth, DebugMenuRenderer.MenuItemMinHeight);

			// The supplied object is moved into the panel with worldPositionStays false, so the
			// panel's vertical layout positions it.
			detail.transform.SetParent(parent.transform, false);
		}
	}
}
