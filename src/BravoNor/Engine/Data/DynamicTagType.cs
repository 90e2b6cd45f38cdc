/*
 * Kinds of dynamic tag, each given a fixed integer so the number for a name stays the same as
 * names are added; a new name needs the next unused number, 13.
 */
namespace BravoNor.Engine.Data
{
    // NEVER RE-ORDER OR RENAME THESE VALUES
    public enum DynamicTagType
    {
        HeroGamesPlayed = 0,
        FeatureUnlockProgress = 1,
        FeatureUnlockCompletion = 2,
        PveProgressWins = 3,
        PveProgressLosses = 4,
        LinearQuestCompletions = 5,
        TotalHeroUsages = 6,
        FeatureToggleFlag = 7,
        Quest = 8,
        QuestProgress = 9,
        QuestRedeemed = 10,
        IncompleteQuest = 11,
        ZombieHqTransitionSeconds = 12
    }
}
