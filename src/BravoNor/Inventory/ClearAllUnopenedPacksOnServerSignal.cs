using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Sends a request to the server to mark all packs currently recorded on the player inventory as opened
    /// </summary>
    public class ClearAllUnopenedPacksOnServerSignal : Signal
    {
    }
}
