/*
 * Signal carrying a list of hero id strings to add.
 */
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class AddHeroesToLocalPlayerInventorySignal : strange.extensions.signal.impl.Signal<List<string>> { }
}
