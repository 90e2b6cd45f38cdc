/*
 * Turns the implementing object's own data into a QuestConfig.
 */
namespace BravoNor.Quests
{
    public interface QuestDataConverter
    {
        QuestConfig ToQuestConfig();
    }
}
