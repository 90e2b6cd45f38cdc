/*
 * Signal carrying a hero id and a callback that takes card counts.
 */
using System;
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class AddUnownedInitialCardsForHeroSignal : strange.extensions.signal.impl.Signal<string, Action<Dictionary<int, int>>> { }
}
