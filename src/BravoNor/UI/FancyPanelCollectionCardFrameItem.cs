/*
 * Pairs one card configuration with a pooled card frame view in a fancy panel. Bind forces the
 * instance to a fixed, centered size and relays the view's tap and button-tap signals through this
 * item's own signals. Unbind destroys any button underlay and removes those relays, so a view that
 * is pooled and reused no longer reports taps to this item.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace BravoNor.UI
{
    public class FancyPanelCollectionCardFrameItem : FancyPanelPooledItemFromAdapter<CollectionCardFrameView, CollectionCardFrameViewConfiguration, FancyPanelCollectionCardFrameAdapter>
    {
        public Signal OnCardTappedSignal = new Signal();
        public Signal<CollectionCardButtonUnderlayView.ButtonStyleType> OnCardButtonTappedSignal = new Signal<CollectionCardButtonUnderlayView.ButtonStyleType>();
        private readonly Vector2 LayoutSize;

        public FancyPanelCollectionCardFrameItem(CollectionCardFrameViewConfiguration data, FancyPanelItemPool pool, Vector2 layoutSize) :
            base(data, pool)
        {
            LayoutSize = layoutSize;
        }

        public override float GetLayoutHeight()
        {
            return LayoutSize.y;
        }

        public override void Bind(RectTransform instance)
        {
            // Centered anchors and pivot mean sizeDelta is the rect's full size, so the instance
            // is exactly LayoutSize whatever its parent's size.
            ForceRectLayoutSize(instance);
            base.Bind(instance);
            GetBoundView().OnCardTapped.AddListener(OnCardTappedSignal.Dispatch);
            GetBoundView().OnCardButtonTapped.AddListener(OnCardButtonTappedSignal.Dispatch);
        }

        public override void Unbind(RectTransform instance)
        {
            base.Unbind(instance);
            GetBoundView().DestroyButtonUnderlay();
            // The method groups here have the same target and method as the ones added in Bind, so
            // the delegates compare equal and the listeners can be matched for removal.
            GetBoundView().OnCardTapped.RemoveListener(OnCardTappedSignal.Dispatch);
            GetBoundView().OnCardButtonTapped.RemoveListener(OnCardButtonTappedSignal.Dispatch);
        }

        private void ForceRectLayoutSize(RectTransform rectTransform)
        {
            rectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            rectTransform.pivot = new Vector2(0.5f, 0.5f);
            rectTransform.sizeDelta = LayoutSize;
        }
    }
}
