/*
 * Phases within a turn in which the local player or the opponent targets or plays a superblock,
 * plus None.
 */
namespace BravoNor.Game
{
    public enum SubTurn
    {
        None,
        LocalTargetPhase,
        OpponentTargetPhase,
        LocalSuperblockPhase,
        OpponentSuperblockPhase,
    }
}
