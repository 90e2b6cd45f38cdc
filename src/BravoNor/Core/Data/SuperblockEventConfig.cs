/*
 * Game event config with a turn number, a faction and a card id to draw; no trigger or dismiss
 * config.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class SuperblockEventConfig : GameEventConfig
    {
        public int TurnNumber;
        public FactionType Faction;
        public int CardToDrawId;
    }
}
