/*
 * Builds and manages one column of a debug menu. CreateMenuLevel makes a vertically scrolling uGUI
 * hierarchy under the given root and fills it with one menu item per child of a DebugEntryNode.
 * The level subscribes to each item's SelectedSignal and tracks a single selected item,
 * deselecting the previous one when the selection changes. RefreshLabels and Destroy walk the same
 * item list, and Destroy also removes the level's GameObject tree.
 */
using System.Collections.Generic;
using BravoNor.PC;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Utilities
{
	public class MenuLevel
	{
		/// <summary>
		/// This is the outermost scroll rect object; destroying it also removes the viewport and
		/// panel beneath it.
		/// </summary>
		private GameObject MenuLevelRoot;
		private UguiDebugMenuRenderer DebugMenuRenderer;
		private BaseMenuItem SelectedMenuItem;
		private readonly List<BaseMenuItem> MenuItems = new List<BaseMenuItem>();

		public void Destroy()
		{
			foreach (var item in MenuItems)
			{
				item.Destroy();
			}
			MenuItems.Clear();

			GameObject.Destroy(MenuLevelRoot);

			SelectedMenuItem = null;
		}

		public void RefreshLabels()
		{
			foreach (var item in MenuItems)
			{
				// Labels are rebuilt only when the item reports they are stale, but child labels
				// are refreshed on every call.
				if (item.LabelNeedsRefresh()) {
					item.RefreshLabel();
				}
				item.RefreshChildLabels ();
			}
		}

		public static MenuLevel CreateMenuLevel(GameObject menuRoot, DebugEntryNode rootNode, UguiDebugMenuRenderer debugMenuRenderer, BaseMenuItem parentMenuItem = null)
		{
			Vector2 menuSize = new Vector2(debugMenuRenderer.MenuLayerWidth, 0);

			// Outermost "scroll rect" wrapper
			GameObject scrollRect = new GameObject(string.Format("Menu Level {0} Scroll Rect", rootNode.Name));
			var scrollRectComponent = scrollRect.AddComponent<ScrollRect>();
			// Only vertical scrolling is allowed; a sensitivity of 30 sets how far one
			// scroll-wheel step moves the content.
			scrollRectComponent.horizontal = false;
			scrollRectComponent.scrollSensitivity = 30.0f;
			scrollRect.transform.SetParent(menuRoot.transform, false);

			RectTransform scrollRectRectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(scrollRect);
			scrollRectRectTransform.anchorMin = Vector2.zero;
			scrollRectRectTransform.sizeDelta = menuSize;

			// Scroll rect ViewPort
			GameObject viewPort = new GameObject("ViewPort");
			viewPort.transform.SetParent(scrollRect.transform, false);
			RectTransform viewPortRectTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(viewPort);
			viewPortRectTransform.anchorMin = Vector2.zero;
			viewPortRectTransform.sizeDelta = menuSize;
			scrollRectComponent.viewport = viewPortRectTransform;
			// Mask clips to its Graphic, so the viewport needs an Image; alpha 0.01 keeps it
			// almost invisible while still defining the clip area.
			var viewPortImage = viewPort.AddComponent<Image>();
			viewPortImage.color = new Color(0f, 0f, 0f, 0.01f);
			viewPort.AddComponent<Mask>();

			// Scroll rect content
			GameObject contentPanel = new GameObject("Panel");
			contentPanel.transform.SetParent(viewPort.transform, false);
			RectTransform menuPanelTransform = UguiDebugMenuRenderer.AddTopLeftRectTransform(contentPanel);
			// The panel starts one screen tall; the ContentSizeFitter below then sets its height
			// to the preferred height of its stacked items.
			menuPanelTransform.sizeDelta = new Vector2(debugMenuRenderer.MenuLayerWidth, Screen.height);

			var contentSizeFitter = contentPanel.AddComponent<ContentSizeFitter>();
			contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;

			var layoutGroup = contentPanel.AddComponent<VerticalLayoutGroup>();
			layoutGroup.childAlignment = TextAnchor.UpperCenter;
			layoutGroup.spacing = 1.0f * debugMenuRenderer.ScreenScale;
			layoutGroup.childForceExpandWidth = false;
			layoutGroup.childForceExpandHeight = false;

			scrollRectComponent.content = menuPanelTransform;

			// minWidth keeps a parent layout from squeezing the level narrower than
			// MenuLayerWidth.
			var layoutElement = scrollRect.AddComponent<LayoutElement>();
			layoutElement.minWidth = debugMenuRenderer.MenuLayerWidth;
			
			MenuLevel newMenuLevel = new MenuLevel{ MenuLevelRoot = scrollRect, DebugMenuRenderer = debugMenuRenderer };
			// Items are created under the content panel, and menuRoot is handed to each item as
			// menuLevelParent.
			newMenuLevel.AddEntries(contentPanel, menuRoot, rootNode, parentMenuItem);

			return newMenuLevel;
		}

		void AddEntries(GameObject itemParent, GameObject menuLevelParent, DebugEntryNode root, BaseMenuItem parentMenuItem = null)
		{
			foreach (var entry in root.Children)
			{
				var menuItem = MenuItemForNode(itemParent, menuLevelParent, entry, parentMenuItem);
				menuItem.SelectedSignal.AddListener(HandleMenuItemSelected);
				MenuItems.Add(menuItem);
			}
		}

		private BaseMenuItem MenuItemForNode(GameObject itemParent, GameObject menuLevelParent, DebugEntryNode entryNode, BaseMenuItem parentMenuItem = null)
		{
			// The type tests run in order and the first match wins; only the fallback BaseMenuItem
			// receives parentMenuItem.
			var actionableEntryNode = entryNode as ActionableEntryNode;
			if (actionableEntryNode != null) {
				return new ActionMenuItem(itemParent, menuLevelParent, actionableEntryNode, DebugMenuRenderer);
			}
			var dataNode = entryNode as AbstractDataDebugEntryNode;
			if (dataNode != null) {
				return new IncrementableDataMenuItem(itemParent, menuLevelParent, dataNode, DebugMenuRenderer);
			}
			var detailsListNode = entryNode as DetailListDebugEntryNode;
			if (detailsListNode != null) {
				return new DetailListMenuItem(itemParent, menuLevelParent, detailsListNode, DebugMenuRenderer);
			}
			var singleCanvasComponentNode = entryNode as DebugInputFieldCanvasComponent;
			if (singleCanvasComponentNode != null) {
				return new CanvasComponentsMenuItem(itemParent, menuLevelParent, singleCanvasComponentNode, DebugMenuRenderer);
			}

			return new BaseMenuItem(itemParent, menuLevelParent, entryNode, DebugMenuRenderer, parentMenuItem);
		}

		/// <summary>
		/// Reselecting the current item does nothing. Otherwise only the old item is notified, and
		/// the new one is just recorded.
		/// </summary>
		private void HandleMenuItemSelected(BaseMenuItem menuItem)
		{
			if (menuItem == SelectedMenuItem) {
				return;
			}

			// Notify the previously selected item that it should be deselected.
			if (SelectedMenuItem != null) {
				SelectedMenuItem.OnDeselected();
			}
			SelectedMenuItem = menuItem;
		}
	}
}
