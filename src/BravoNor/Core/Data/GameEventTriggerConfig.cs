/*
 * Serializable trigger settings read through event configs: a trigger type plus a card id, turn
 * number and record type.
 */
using BravoNor.Engine;

namespace BravoNor.Core.Data
{
    [System.Serializable]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class GameEventTriggerConfig
    {
        public GameEventTriggerType Type;
        public int CardId;
        public int TurnNumber;
        
        public RecordType RecordType;
    }
}
