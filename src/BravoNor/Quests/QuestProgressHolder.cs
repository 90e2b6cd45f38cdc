/*
 * Gets, replaces, or clears one held QuestProgress value.
 */
using BravoNor.Engine.Data;

namespace BravoNor.Quests
{
    public interface QuestProgressHolder
    {
        QuestProgress GetProgress();
        void SetProgress( QuestProgress progress );
        void ClearProgress();
    }
}
