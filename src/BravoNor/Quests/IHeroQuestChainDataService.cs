using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.Quests
{
    public interface IHeroQuestChainDataService
    {
        /// <summary>
        /// Gets the quest chains for a hero based on key/value pairs.
        /// </summary>
        List<QuestChainJson> GetDataForHero(string heroId);
    }
}
