using System.Collections.Generic;
using BravoNor.Game;

namespace BravoNor.Quests
{
    /// <summary>
    /// Hero quest chains shipped as data, one file per hero id, each an ordered list of the
    /// chain's quests. A hero without a chain file has no chain (null).
    /// </summary>
    public class HeroQuestChainDataService : JsonDataService<List<QuestChainJson>>, IHeroQuestChainDataService
    {
        protected override string GetRelativePath()
        {
            return "DataAssets/Quests/HeroQuestChains/";
        }

        public List<QuestChainJson> GetDataForHero(string heroId)
        {
            try
            {
                return GetData(heroId);
            }
            catch (MissingJsonException)
            {
                return null;
            }
        }
    }
}
