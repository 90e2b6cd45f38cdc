/*
 * Lays out the handles in the given order using the holder and the receiver, and returns whether
 * the layout changed plus the minimum panel height.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.UI {
    public interface FancyPanelLayoutProvider {

        FancyPanelLayoutProviderResult ProvideLayout(
            List<FancyPanelItemHandle> itemsInLayoutOrder,
            FancyPanelItemHolder itemHolder, FancyPanelLayoutReceiver layoutReceiver );

    }

    public struct FancyPanelLayoutProviderResult {

        public bool LayoutChanged;

        public float MinimumPanelHeight;
    }
}
