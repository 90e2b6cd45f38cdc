/*
 * Game event config for one scripted turn: the ordered plays, the turn number and two flags for
 * surprise-phase play and continuing.
 */
using System.Collections.Generic;

namespace BravoNor.Core.Data
{

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class ScriptedTurnEventConfig : GameEventConfig
    {
        public readonly List<ScriptedPlayEventConfig> Plays = new List<ScriptedPlayEventConfig>();
        public int TurnNumber;
        public bool PlayDuringSurprise;
        public bool ContinuePlaying;
    }
}
