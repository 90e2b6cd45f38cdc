/*
 * Value type pairing a turn number with a surprise flag, defaulting to 0 and false.
 */
namespace BravoNor.Core.Utilities
{
    public struct TurnPhase
    {
        public int TurnNumber;
        public bool IsSurprisePhase;
    }
}
