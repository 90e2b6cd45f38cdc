/*
 * A progress holder that can also report whether it needs a sync.
 */
namespace BravoNor.Quests
{
    public interface QuestProgressDeltaHolder : QuestProgressHolder
    {
        bool NeedsSync();
    }
}
