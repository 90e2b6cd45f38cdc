/*
 * Chooses the deck processor for a match. PvP match types get a PvpDeckProcessor built from game
 * config and hero data. All others get a PveDeckProcessor built from the local data provider.
 * Dependencies are fixed at construction, and Decide builds a new processor on every call.
 */
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.LocalDataStore;

namespace BravoNor
{
    public class DeckProcessorDecider
    {
        readonly LocalDataProvider DataProvider;
        readonly HeroDataService HeroDataService;
        readonly GameConfig Config;
        readonly MatchType MatchType;
        
        [Construct]
        public DeckProcessorDecider(LocalDataProvider dataProvider, HeroDataService heroDataService, GameConfig config, MatchType matchType)
        {
            DataProvider = dataProvider;
            HeroDataService = heroDataService;
            Config = config;
            MatchType = matchType;
        }

        public DeckProcessor Decide()
        {
            if(MatchType.IsPvp())
            {
                return new PvpDeckProcessor(Config, HeroDataService);
            }

            return new PveDeckProcessor(DataProvider);
        }
    }

}
