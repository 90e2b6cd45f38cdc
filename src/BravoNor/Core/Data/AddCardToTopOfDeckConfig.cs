/*
 * Holds a player faction and a list of card ids as a game event config, with no trigger or dismiss
 * config of its own.
 */
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class AddCardToTopOfDeckConfig : GameEventConfig
    {
        public FactionType PlayerFaction;
        public readonly List<int> CardIds = new List<int>();
    }
}
