using BravoNor.Engine.Utilities;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Dispatched when a player inventory sync ends, with how it ended.
    /// </summary>
    public class PlayerInventorySyncCompletedSignal : Signal<SyncStatus>
    {
    }
}
