using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Ensures player decks are compatible with inventory
    /// </summary>
    public class FixupDecksSignal : Signal 
    {
    }
}
