/*
 * Turns the implementing object's data into a QuestEventConfig for one event.
 */
namespace BravoNor.Quests
{
    public interface QuestEventData
    {
        QuestEventConfig ToQuestEventConfig();
    }
}
