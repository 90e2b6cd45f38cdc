/*
 * Stacks the items top to bottom: each item's offset is the running total of top padding, earlier
 * item heights and gaps. Offsets go through the layout receiver, and the final total comes back as
 * the minimum panel height.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI {
    // Stacks everything in the panel vertically, top to bottom, with configurable padding
    public class FancyPanelVerticalLayoutProvider : FancyPanelLayoutProvider {
        public float TopPadding, BetweenItemPadding, BottomPadding;
        public FancyPanelLayoutProviderResult ProvideLayout(List<FancyPanelItemHandle> itemsInLayoutOrder, FancyPanelItemHolder itemHolder, FancyPanelLayoutReceiver layoutReceiver) {
            // Do the layout
            var currentVerticalLayoutOffset = TopPadding;
            var layoutChanged = false;
            for(int itemIndex = 0; itemIndex < itemsInLayoutOrder.Count; ++itemIndex) {
                var itemHandle = itemsInLayoutOrder[itemIndex];
                var visibleItem = itemHolder.FindItem(itemHandle);
                var setLayoutOffset = new Vector2(0, currentVerticalLayoutOffset);

                // The offset is set before the OR below, so short-circuiting never skips storing
                // an offset once a change is seen.
                var childLayoutChanged = layoutReceiver.SetLayoutOffset(itemHandle, setLayoutOffset);
                // The gap is added after the last item too. With TopPadding 5, heights 10 and 20,
                // gap 2 and BottomPadding 5, the offsets are 5 and 17 and the height is 44.
                currentVerticalLayoutOffset += visibleItem.GetLayoutHeight() + BetweenItemPadding;
                layoutChanged = layoutChanged || childLayoutChanged;
            }

            currentVerticalLayoutOffset += BottomPadding;

            return new FancyPanelLayoutProviderResult { LayoutChanged = layoutChanged, MinimumPanelHeight = currentVerticalLayoutOffset };
        }
    }
}
