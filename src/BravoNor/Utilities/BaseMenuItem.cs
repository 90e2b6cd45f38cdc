/*
 * One clickable row in a uGUI debug menu built from a DebugEntryNode tree. The constructor builds
 * the row under the item parent: a tinted sliced image, a button and an auto-sized text child.
 * Clicking toggles selection. Selecting opens a child MenuLevel under the menu-level parent when
 * the node has children, then dispatches SelectedSignal. Deselecting clears the renderer's detail
 * panel and destroys that level. The SubMenu field is the toggle state shared by OnClicked,
 * OnDeselected, Destroy and RefreshChildLabels.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace BravoNor.Utilities
{
	public class BaseMenuItem
	{
		public Signal<BaseMenuItem> SelectedSignal = new Signal<BaseMenuItem>();

		protected readonly GameObject ItemParent;
		protected readonly GameObject MenuLevelParent;
		protected GameObject ItemGameObject;
		protected TextMeshProUGUI Text;
		protected readonly DebugEntryNode EntryNode;
		protected readonly UguiDebugMenuRenderer DebugMenuRenderer;
		protected readonly BaseMenuItem ParentMenuItem;
		protected MenuLevel SubMenu;

		public BaseMenuItem(
			GameObject itemParent,
			GameObject menuLevelParent,
			DebugEntryNode entryNode,
			UguiDebugMenuRenderer debugMenuRenderer,
			BaseMenuItem parentMenuItem = null
		) {
			this.ItemParent = itemParent;
			this.MenuLevelParent = menuLevelParent;
			this.EntryNode = entryNode;
			this.DebugMenuRenderer = debugMenuRenderer;
			this.ParentMenuItem = parentMenuItem;

			ItemGameObject = new GameObject("Menu Item: " + entryNode.Name);
			ItemGameObject.transform.SetParent(itemParent.transform, false);
			RectTransform itemParentRectTransform = ItemGameObject.AddComponent<RectTransform>();
			// The row starts at the renderer's item width and minimum height, and the text child
			// below gets the same size.
			itemParentRectTransform.sizeDelta = new Vector2(debugMenuRenderer.MenuItemWidth, debugMenuRenderer.MenuItemMinHeight);

			Image background = ItemGameObject.AddComponent<Image>();
			background.overrideSprite = debugMenuRenderer.DefaultButtonSprite;
			background.color = GetColorForNode(entryNode);
			background.type = Image.Type.Sliced;

			Button button = ItemGameObject.AddComponent<Button>();
			button.targetGraphic = background;
			button.onClick.AddListener(OnClicked);

            VerticalLayoutGroup vlg = ItemGameObject.AddComponent<VerticalLayoutGroup>();
            vlg.childForceExpandHeight = false;
            vlg.childForceExpandWidth = true;

			GameObject textGameObject = new GameObject("Text");
            textGameObject.transform.SetParent(button.transform, false);

            Text = textGameObject.AddComponent<TextMeshProUGUI>();
			Text.text = entryNode.GetLabel();
			// Auto sizing keeps the font between 10 and 24 times ScreenScale. With ScreenScale 2,
			// that is 20 to 48.
			Text.fontSizeMin = 10f * debugMenuRenderer.ScreenScale;
			Text.fontSizeMax = 24f * debugMenuRenderer.ScreenScale;
			Text.fontSize = 24f * debugMenuRenderer.ScreenScale;
			Text.enableAutoSizing = true;
			Text.OverflowMode = TextOverflowModes.Overflow;
			Text.enableWordWrapping = true;
			Text.alignment = TextAlignmentOptions.Center;
            Text.color = UguiDebugMenuStyle.DefaultTextColor;
            Text.fontStyle = UguiDebugMenuStyle.DefaultTextFontStyle;
            float marginAmount = 5 * debugMenuRenderer.ScreenScale;
            Text.margin = new Vector4(marginAmount, marginAmount, marginAmount, marginAmount);

			RectTransform textRectTransform = textGameObject.GetComponent<RectTransform>();
            textRectTransform.sizeDelta = DefaultButtonSize();

            LayoutElement le = textGameObject.AddComponent<LayoutElement>();
            // This keeps the text at least MenuItemMinHeight tall inside the row's vertical
            // layout.
            le.minHeight = debugMenuRenderer.MenuItemMinHeight;

			textGameObject.AddComponent<LocalizedFontSetter>();
        }

		private Color GetColorForNode(DebugEntryNode node)
		{
			Color c = GetColorForNodeBasedOnSiblingIndex(node);
			// Every row is drawn at half opacity.
			c.a = 0.5f;
			return c;
		}

		private Color GetColorForNodeBasedOnSiblingIndex(DebugEntryNode node)
		{
			// The node's position among its siblings is mapped to 0..1. For example, index 2 of 5
			// siblings gives 2/4 = 0.5. A root or only child gives 0, which also avoids dividing
			// by zero.
			int siblingCount = node.Parent == null ? 1 : node.Parent.Children.Count;
			int siblingsIndex = node.GetSiblingIndex();
			float percentAlongScale = siblingCount == 1  ? 0f : (float)siblingsIndex / (float)(siblingCount - 1);

            // Hue and saturation stay 0, so rows are grey. Brightness falls from 0.45 for the
            // first sibling to 0.20 for the last; at 0.5 it is 0.45 - 0.25 * 0.5 = 0.325.
            float hue = GetWrappedValue(0f, 0f, percentAlongScale);
            float sat = GetWrappedValue(0f, 0f, percentAlongScale);
            float val = GetWrappedValue(.45f, -.25f, percentAlongScale);

			return Color.HSVToRGB(hue, sat, val);
		}

		private float GetWrappedValue(float start, float range, float at)
		{
			// The result is wrapped into [0, 1). Because % keeps the sign of the left side, a
			// negative result such as -0.3 is raised by 1 to 0.7.
			float value = (start + range * at) % 1f;

			while (value < 0f) {
				value++;
			}

			return value;
		}

		/// <summary>
		/// An open submenu counts as the selected state, so clicking such a row closes it. A row
		/// without children never gets a SubMenu, so each of its clicks runs OnSelected again.
		/// </summary>
		public virtual void OnClicked() {
			if (SubMenu != null) {
				OnDeselected();
			} else {
				OnSelected();
			}
		}

        public virtual void OnSelected()
        {
            if (EntryNode.Children.Count > 0) {
                SubMenu = MenuLevel.CreateMenuLevel(MenuLevelParent, EntryNode, DebugMenuRenderer, this);
			}

			// The signal is dispatched after SubMenu is assigned, so listeners already see the new
			// level.
			SelectedSignal.Dispatch(this);

            Text.color = UguiDebugMenuStyle.SelectedTextColor;
			Text.fontStyle = UguiDebugMenuStyle.SelectedTextFontStyle;
			RefreshLabel();

			// The parent row's label is refreshed as well, because RefreshLabel rereads the label
			// from the parent's own node.
			if (ParentMenuItem != null) {
				ParentMenuItem.RefreshLabel();
			}
        }

		public virtual void OnDeselected()
        {
            // The shared detail panel is cleared even when no submenu is open, because subclasses
            // such as CanvasComponentsMenuItem show their content there.
            DebugMenuRenderer.ClearEntryDetails();

			if (SubMenu != null) {
				SubMenu.Destroy();
				SubMenu = null;
			}

            Text.color = UguiDebugMenuStyle.DefaultTextColor;
            Text.fontStyle = FontStyles.Normal;
			RefreshLabel();
        }

		/// <summary>
		/// The submenu level is destroyed first, then this row's GameObject.
		/// </summary>
		public virtual void Destroy()
		{
            if (SubMenu != null)
            {
                SubMenu.Destroy();
            }

			GameObject.Destroy(ItemGameObject);
		}

		public virtual void RefreshLabel()
		{
			string label = EntryNode.GetLabel();
			// The text is assigned only when the label differs, so repeated refreshes of an
			// unchanged label leave the text component untouched.
			if (!label.Equals(Text.text)) {
				Text.text = label;
			}
		}

		public virtual bool LabelNeedsRefresh()
		{
			return EntryNode.LabelNeedsRefresh();
		}

		protected Vector2 DefaultButtonSize()
		{
			return new Vector2(DebugMenuRenderer.MenuItemWidth, DebugMenuRenderer.MenuItemMinHeight);
		}

		/// <summary>
		/// This delegates to the open submenu level and does nothing while none is open.
		/// </summary>
		public void RefreshChildLabels()
		{
			if (SubMenu != null)
			{
				SubMenu.RefreshLabels();
			}
		}
	}
}
