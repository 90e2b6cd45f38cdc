/*
 * Signal carrying card counts for changes that skip the delta inventory.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class AddCardsToLocalPlayerInventoryWithoutSettingDeltaSignal : strange.extensions.signal.impl.Signal<Dictionary<int, int>> { }
}
