/*
 * Names how a quest appears in a rollup: new, progressed, or completed.
 */
namespace BravoNor.Quests.HeroQuest
{
    public enum QuestRollupQuestPresentationType
    {
        NewQuest,
        Progressed,
        Completed,
    }
}
