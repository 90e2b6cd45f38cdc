/*
 * Looks up quest configs by id, with Exists to check an id.
 */
namespace BravoNor.Quests
{
    public interface QuestDataService
    {
        bool Exists(string questId);
        QuestConfig GetQuest(string questId);
    }
}
