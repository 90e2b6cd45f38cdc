/*
 * Signal whose single int payload is a number of sparks.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class AddUnverifiedSparksToLocalPlayerInventorySignal : Signal<int>
    {

    }
}
