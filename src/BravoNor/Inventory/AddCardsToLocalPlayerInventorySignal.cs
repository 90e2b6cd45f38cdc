/*
 * Signal carrying card ids mapped to signed counts to add or remove.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class AddCardsToLocalPlayerInventorySignal : strange.extensions.signal.impl.Signal<Dictionary<int, int>> { }
}
