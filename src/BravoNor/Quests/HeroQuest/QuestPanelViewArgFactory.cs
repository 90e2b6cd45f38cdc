using JetBrains.Annotations;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.UI;

namespace BravoNor.Quests.HeroQuest
{
    public interface QuestPanelViewArgFactory
    {
        /// <summary>
        /// Note: These args also include the view it is instantiated with.
        /// Calling this twice with the same quest may result in duplication of the view logic.
        /// Set the result of this anywhere you need to create a view per-quest, etc.
        /// </summary>
        [CanBeNull] QuestPanelView.DataArgs CreateArgs( string questId,
            bool isNewQuest, int progress, int goal, QuestReward reward );
    }
}
