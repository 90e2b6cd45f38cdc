namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// One hit of combat: who strikes whom, in which lane, and with what attack.
    /// </summary>
    public struct DamageData
    {
        public int SourceId;
        public int TargetId;
        public int LaneId;
        public AttackData Attack;
    }
}
