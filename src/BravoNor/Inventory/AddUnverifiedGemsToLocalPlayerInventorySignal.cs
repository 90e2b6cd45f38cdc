/*
 * Signal whose single int payload is a number of gems.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class AddUnverifiedGemsToLocalPlayerInventorySignal : Signal<int>
    {

    }
}
