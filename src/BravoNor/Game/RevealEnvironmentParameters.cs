/*
 * Ids and a cancelled flag for one environment reveal, copied by value because it is a struct.
 */
namespace BravoNor.Game
{
    public struct RevealEnvironmentParameters
    {
        public int CardId;
        public int TargetId;
        public int HandId;
        public int OverwrittenEnvironmentId;
        public bool IsCancelledOut;
    }
}
