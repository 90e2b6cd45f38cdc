/*
 * Colours and labels a fixed GameObject to show what the panel reports about it. A visibility
 * change paints every child Image red for NotVisible, green for Visible and white for any other
 * state, then writes the state name; a visible-area change fades the colour by the visible
 * fraction and prints it as a percentage. The instance is never swapped, so the same transform is
 * attached for the item's whole life.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace BravoNor.UI
{
	/// <summary>
	/// This class implements a basic FancyPanelItem that can be used to 
	/// visualize the interaction between a FancyScrollRectView and the 
	/// individually-managed panels.
	/// </summary>
	public class TestFancyPanelItem : FancyPanelItem
	{
		private readonly	GameObject		Instance;
		private readonly	RectTransform	RectTransform;

		public TestFancyPanelItem(GameObject instance)
		{
			Instance = instance;
			RectTransform = Instance.GetComponent<RectTransform>();
		}

		#region FancyPanelItem
		public void SetContentChangeListener(FancyPanelItemChangeListener changeListener)
		{
		}

		public float GetLayoutHeight()
		{
			return RectTransform.rect.height;
		}

		public void OnAddedToPanel()
		{
		}

		public void OnRemovedFromPanel()
		{
		}

		public RectTransform GetTransformForAttach()
		{
			return RectTransform;
		}

		public void OnVisibilityStateChanged(FancyPanelItemVisibility visibleState)
		{
			Image[] panelImages = Instance.GetComponentsInChildren<Image>();

			Color color = Color.white;
			switch (visibleState)
			{
				case FancyPanelItemVisibility.NotVisible:
					color = Color.red;
					break;
				case FancyPanelItemVisibility.Visible:
					color = Color.green;
					break;
				default:
					break;
			}
			foreach (Image image in panelImages)
			{
				image.color = color;
			}
			
			TextMeshProUGUI		visibleDisplay = Instance.GetComponentInChildren<TextMeshProUGUI>();
			visibleDisplay.text = visibleState.ToString();
		}

		public void OnVisibleAreaChanged(float topVisibleLocation, float bottomVisibleLocation)
		{
			// Fraction of the item's height inside the range; for example, a 40-high item with 10
			// to 30 visible gives 0.5, shown as a mid colour and "50.0% visible". Color.Lerp
			// clamps its factor, so values above 1 stay green.
			float percentVisible = (bottomVisibleLocation - topVisibleLocation) / GetLayoutHeight();
			Color color = Color.Lerp(Color.red, Color.green, percentVisible);
			Image[] panelImages = Instance.GetComponentsInChildren<Image>();
			foreach (Image image in panelImages)
			{
				image.color = color;
			}
			
			TextMeshProUGUI		visibleDisplay = Instance.GetComponentInChildren<TextMeshProUGUI>();
			visibleDisplay.text = string.Format("{0}% visible", (percentVisible * 100).ToString("F1"));
		}

		#endregion FancyPanelItem
	}
}
