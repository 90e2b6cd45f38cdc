/*
 * Builds a hero's level info from its configuration and the local player's inventory. It reads the
 * hero's current level from the inventory. When a further level is configured, it computes that
 * level's cost info through the injected calculator and stores the raw configured cost list
 * alongside it.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Inventory;
using strange.extensions.injector.api;

namespace BravoNor.HeroLevel
{
    public class InventoryBasedHeroLevelCostsService : HeroLevelCostsService
    {
        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        [Inject]
        public HeroLevelCostsCalculator HeroLevelCostsCalculator { private get; set; }
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        public HeroLevelInfo GetCostsForNextLevelUpgrade(string heroId)
        {
            var heroConfig = HeroDataService.GetHero(heroId);
            var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var currentLevel = PlayerInventoryUtility.GetHeroLevel(heroId, inventory.Heroes);

            var heroLevelInfo = new HeroLevelInfo
            {
            	CurrentLevel = currentLevel,
            };
            
            var nextLevelIndex = heroConfig.levels == null ? -1 : heroConfig.levels.Count - 1;
            // Costs are filled only when currentLevel is below levels.Count - 1; otherwise both
            // cost fields stay null. Example: with four entries, level 2 reads levels[2] and level
            // 3 reads nothing.
            if (heroConfig.levels != null && nextLevelIndex > currentLevel)
            {
                var nextLevel = heroConfig.levels[currentLevel];
                heroLevelInfo.NextLevelCosts = HeroLevelCostsCalculator.CalculcateCostInfoForLevel(nextLevel.costs);
                heroLevelInfo.ConfiguredCosts = nextLevel.costs;
            }

            return heroLevelInfo;
        }
    }
}
