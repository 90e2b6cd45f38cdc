/*
 * Pooled list item wrapping header data. Hidden headers report zero layout height, and a size
 * change is reported only when the hidden flag actually flips.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.UI
{
	public class FancyDeckSelectorHeaderItem : FancyPanelPooledItemFromAdapter<FancyDeckSelectorHeaderView, FancyDeckSelectorHeaderData, FancyDeckSelectorHeaderAdapter>
	{
		public Signal OnWidgetTappedSignal = new Signal();

		public FancyDeckSelectorHeaderItem(FancyDeckSelectorHeaderData data, FancyPanelItemPool pool) : base(data, pool) {}

		public override float GetLayoutHeight()
		{
			return Data.Hidden ? 0f : base.GetLayoutHeight();
		}

		public void SetHidden(bool newHidden)
		{
			if ( Data.Hidden != newHidden )
			{
				Data.Hidden = newHidden;
				// Tells the container to lay out again, since the height returned by
				// GetLayoutHeight has just changed.
				ContentChangeListener.SizeChanged(this);
			}
		}

		/// <summary>
		/// Each Bind adds a forwarding listener that the matching Unbind removes, so a pooled view
		/// reused by another item stops raising this item's signal.
		/// </summary>
		public override void Bind( RectTransform instance )
		{
			base.Bind(instance);
			var view = GetBoundView();
			view.OnTappedSignal.AddListener(OnWidgetTappedSignal.Dispatch);
		}

		public override void Unbind( RectTransform instance )
		{
			base.Unbind(instance);
			var view = GetBoundView();
			view.OnTappedSignal.RemoveListener(OnWidgetTappedSignal.Dispatch);
		}
	}
}
