/*
 * Game event config naming a card guid, a player faction and a turn number; no trigger or dismiss
 * config.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class MoveCardToTopOfDeckConfig : GameEventConfig
    {
        public int TurnNumber;
        public int CardGuid;
        public FactionType PlayerFaction;
    }
}
