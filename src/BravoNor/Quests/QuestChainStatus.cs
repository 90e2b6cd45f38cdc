/*
 * Gives a quest chain's status as complete, in progress, or locked.
 */
namespace BravoNor.Quests
{
    public enum QuestChainStatus
    {
        Complete,
        InProgress,
        Locked,
    }
}
