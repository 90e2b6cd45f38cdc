using UnityEngine;

namespace BravoNor.UI
{
	/// <summary>
    /// This class provides a MonoBehaviour upon which a FancyPanel that's managed by the scene
    /// graph can be manipulated. Currently it provides very little beyond the basic FancyPanel
    /// and would typically be wrapped in another View (depending on the FancyPanel content)
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	public class FancyPanelView : MonoBehaviour, FancyPanelItemChangeListener, FancyPanelItemHolder
	{
		[Header("Layout")]
		public		float		TopPadding;
		public		float		BottomPadding;
		public		int			Columns;
		public		float		ColumnWidth;
		public		float		RowSpacing;
		public		bool		CenterPartialRows;
		
		private		RectTransform	ContentPanel;
		private		FancyPanel		FancyPanel;

		private void Awake()
		{
			// Inspector values are copied once here, so changing them after Awake does not affect
			// the layout.
			FancyPanelColumnLayoutProvider	layoutProvider = new FancyPanelColumnLayoutProvider
			{
				TopPadding = TopPadding,
				BottomPadding = BottomPadding,
				ColumnWidth = ColumnWidth,
				NumColumns = Columns,
				RowPadding = RowSpacing,
				CenterPartialRows = CenterPartialRows
			};

			ContentPanel = GetComponent<RectTransform>();
			// The setup order matters: the listener, layout provider and content panel are in
			// place before the first visibility pass.
			FancyPanel = new FancyPanel();
			FancyPanel.SetContentChangeListener(this);
			FancyPanel.SetLayoutProvider(layoutProvider);
			FancyPanel.SetContentPanel(ContentPanel);
			// The visible range is unbounded, so every item counts as visible and pooled items
			// always bind in this view.
			FancyPanel.OnVisibleAreaChanged(float.MinValue, float.MaxValue);

		}

		#region FancyPanelItemChangeListener
		public void SetContentChangeListener(FancyPanelItemChangeListener newListener)
		{
			FancyPanel.SetContentChangeListener(newListener);
		}

		public void SizeChanged(FancyPanelItem item)
		{
			// Our parent shouldn't be going away, but also there's nothing really to be done at the moment.
			// We'll figure the new layout out at the end of the frame when we call FinalizeLayout
		}

		public void ObjectAvailabilityChanged(FancyPanelItem item, bool newAvailability)
		{
			// Don't have anywhere to redirect this event, but we could forward it on if necessary
		}
		#endregion FancyPanelItemChangeListener

		#region FancyPanelItemHolder
		public FancyPanelItemHandle AddItem(FancyPanelItem item)
		{
			return FancyPanel.AddItem(item);
		}

		public FancyPanelItem FindItem(FancyPanelItemHandle itemHandle)
		{
			return FancyPanel.FindItem(itemHandle);
		}

		public void RemoveItem(FancyPanelItemHandle itemHandle)
		{
			FancyPanel.RemoveItem(itemHandle);
		}

		public float GetLayoutHeight()
		{
			return FancyPanel.GetLayoutHeight();
		}
		#endregion FancyPanelItemHolder

		public void LateUpdate()
		{
			// Layout is finalized once per frame, after all Update calls have added or removed
			// items.
			FinalizeLayout();
		}

		public FancyPanel GetFancyPanel()
		{
			return FancyPanel;
		}

		private void FinalizeLayout()
		{
			FancyPanel.FinalizeLayout();
		}
	}
}
