/*
 * Exposes two migration steps, one for linear quests and one for feature-unlock quests.
 */
namespace BravoNor.Quests
{
    public interface QuestProgressMigrator
    {
        void MigrateLinearQuests();
        void MigrateFeatureUnlockQuests();
    }
}
