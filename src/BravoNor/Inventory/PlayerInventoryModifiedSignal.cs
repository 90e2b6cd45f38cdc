/*
 * Parameterless signal that SyncPlayerInventoryCommand dispatches after it stores a newly synced
 * inventory.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class PlayerInventoryModifiedSignal : Signal
    {
    }
}
