/*
 * Assembles the initialization data for one player from their selection and the game config. The
 * deck comes from the player's own data when the selection names a deck, and from the config deck
 * otherwise. The hero comes from the selection's hero id, or from the config's id when that is
 * empty. The player parameters are then adjusted for hero level and the mulligan setting, and the
 * result is passed to DynamicDifficultyService.ModifyPlayerData. That result is null when the deck
 * or the hero could not be found.
 */
namespace BravoNor.Core.Utilities
{
    using Core.Data;
    using Core.Services;
    using Engine.Dtos;
    using Engine.Utilities;

    public class PlayerInitializationDataFactory
    {
        [Inject]
        public DeckDataService DeckDataService
        {
            private get;
            set;
        }
        
        [Inject]
        public HeroDataService HeroDataService
        {
            private get;
            set;
        }

        [Inject]
        public PlayerDataService PlayerDataService
        {
            private get;
            set;
        }

        [Inject]
        public DynamicDifficultyService DynamicDifficultyService
        {
            private get;
            set;
        }

        public virtual PlayerInitializationData CreatePlayerData(
            PlayerSelectionData selectionData,
            PlayerConfig config)
        {
            var deck = this.GetDeck(selectionData, config);
            var hero = this.GetHero(selectionData, config);
            var result = this.CreatePlayerData(config.Parameters, deck, hero, selectionData);
            this.DynamicDifficultyService.ModifyPlayerData(result);
            return result;
        }

        private DeckData GetDeck(PlayerSelectionData selectionData, PlayerConfig config)
        {
            // A null or empty DeckId falls back to the deck named in the config.
            if (!string.IsNullOrEmpty(selectionData.DeckId))
            {
                return this.PlayerDataService.GetDeckData(selectionData.PlayerId, selectionData.DeckId);
            }

            return this.DeckDataService.GetDeck(config.DeckId);
        }

        private HeroConfig GetHero(PlayerSelectionData selectionData, PlayerConfig config)
        {
            var heroId = string.IsNullOrEmpty(selectionData.HeroId) ? config.HeroId : selectionData.HeroId;
            return this.HeroDataService.GetHero(heroId);
        }

        private PlayerInitializationData CreatePlayerData(PlayerParameters parameters, DeckData deck,
            HeroConfig hero, PlayerSelectionData selectionData)
        {
            if (deck == null || hero == null)
            {
                return null;
            }

            var result = new PlayerInitializationData();
            result.DeckList.AddRange(deck.MainDeckCardIds);
            this.AddPrimarySuperpowers(hero, deck, result);
            // InitialHealth and MulliganAtStartOfGame are overwritten below through
            // result.Parameters.
            result.Parameters = parameters.Clone();
            result.PlayerId = selectionData.PlayerId;
            result.HeroId = hero.Guid;
            result.HeroAssetId = this.GetHeroAssetId(hero, selectionData);
            result.Parameters.InitialHealth = this.GetHeroHealth(hero, selectionData, result.Parameters.InitialHealth);
            // Mulligan stays on only if the parameters allow it and the selection's CanMulligan is
            // true; true with false gives false.
            result.Parameters.MulliganAtStartOfGame = result.Parameters.MulliganAtStartOfGame && selectionData.CanMulligan;
            // Faction comes from the parameters, not from the hero.
            result.Faction = parameters.Faction;
            return result;
        }

        private void AddPrimarySuperpowers(HeroConfig hero, DeckData deckData, PlayerInitializationData data)
        {
            // A non-empty superpower override list in the deck replaces the hero's own
            // superpowers; otherwise the hero's list is used.
            data.SuperpowerCardList.AddRange(
                (deckData.SuperpowerOverrideCardIds.Count > 0) ? 
                 deckData.SuperpowerOverrideCardIds : hero.SuperpowerCardIds);
        }

        private string GetHeroAssetId(HeroConfig hero, PlayerSelectionData selectionData)
        {
            var heroLevel = selectionData.HeroLevel;
            if (ShouldUseLevelConfig(hero, heroLevel))
            {
                return hero.levels[heroLevel].AssetId;
            }

            return hero.AssetId;
        }
        
        private int GetHeroHealth(HeroConfig hero, PlayerSelectionData selectionData, int defaultHealth)
        {
            var heroLevel = selectionData.HeroLevel;
            if (ShouldUseLevelConfig(hero, heroLevel))
            {
                return hero.levels[heroLevel].Health;
            }
            // Without a level config, the InitialHealth from the parameters is kept.
            return defaultHealth;
        }

        private static bool ShouldUseLevelConfig(HeroConfig hero, int heroLevel)
        {
            // A HeroLevel of -1 means no level is used. Example: with 3 levels, level 2 reads
            // levels[2], while level 3 falls back to the hero's defaults.
            return heroLevel != -1 && hero.levels != null && hero.levels.Count > heroLevel;
        }
    }
}
