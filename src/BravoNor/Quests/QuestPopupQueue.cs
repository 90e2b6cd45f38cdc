/*
 * Queues quest popup configs, with an emptiness check, removal through Pop, and Clear.
 */
namespace BravoNor.Quests
{
    public interface QuestPopupQueue
    {
        void QueuePopup( QuestPopupConfig config );
        bool IsEmpty();
        QuestPopupConfig Pop();
        void Clear();
    }
}
