using System;
using System.Collections.Generic;
using System.IO;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Common;
using BravoNor.HeroLevel;
using BravoNor.HeroReward;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;
using BravoNor.Tests.Common;
using Xunit;

namespace BravoNor.Tests.Decks
{
    // Hero unlock and level-up, through the program's context: the hero choice the
    // unlock quest earns is offered and the picked hero joins the inventory with its starter
    // cards; the next level's cost is worked out from the shipped hero levels and the player's
    // currencies, the hero inspection screen's upgrade button buys it on the game's server and the
    // synced inventory holds the hero one level up with the cost paid.
    [Collection("EngineLoop")]
    public class HeroLevelTests : IDisposable
    {
        private readonly string Folder = Path.Combine(Path.GetTempPath(), "client-" + Guid.NewGuid().ToString("N"));
        private readonly global::GameServer.GameServer Server = AppClient.StartServer();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            Server.Dispose();
            AppClient.DeleteFolder(Folder);
        }

        // As the hero inspection screen sends it on its upgrade button.
        private static bool? LevelUp(AppClient client, HeroLevelInfo info)
        {
            bool? succeeded = null;
            client.Get<LevelUpHeroSignal>().Dispatch(new LevelUpHeroRequest
            {
                HeroId = "CptBrainz", ExpectedCosts = info.NextLevelCosts.WillConsume,
                FromLevel = info.CurrentLevel, ToLevel = info.CurrentLevel + 1,
                OnCompletionTrueMeansSucceeded = ok => succeeded = ok
            });
            client.RunUntil(() => succeeded.HasValue);
            return succeeded;
        }

        [Fact]
        public void AHeroIsLevelledUpWithItsShardsAndGoldAndAStaleLevelIsRefused()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                PlayerInventory delta = client.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                delta.Currencies["CptBrainzShard"] = 30;
                delta.Currencies["gold"] = 150;
                client.SyncInventory();
                HeroLevelInfo info = client.Get<HeroLevelCostsService>().GetCostsForNextLevelUpgrade("CptBrainz");
                Assert.Empty(info.NextLevelCosts.Shortages);

                // The hero inspection screen, as the collection's hero icon opens it when hero
                // levels are on; the player taps its upgrade button.
                client.Get<ShowHeroInspectionScreenSignal>().Dispatch("CptBrainz");
                HeroInspectionView screen = null;
                client.RunUntil(() => (screen = ScreenOpened.View<HeroInspectionView>(client.Get<ScreenLoader>(), client.Get<ScreenTransitionQueue>(), "HeroInspection")) != null);
                Assert.NotNull(screen);
                screen.RequestUpgrade();
                client.RunUntil(() => client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory().Heroes["CptBrainz"] == 2);
                Assert.False(LevelUp(client, info));

                PlayerInventory held = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.Equal(2, held.Heroes["CptBrainz"]);
                Assert.Equal(new Dictionary<string, int> { { "CptBrainzShard", 10 }, { "gold", 50 } }, held.Currencies);
                HeroLevelInfo next = client.Get<HeroLevelCostsService>().GetCostsForNextLevelUpgrade("CptBrainz");
                Assert.Equal(new Dictionary<string, int> { { "CptBrainzShard", 30 }, { "gold", 150 } }, next.NextLevelCosts.Shortages);
                Assert.Empty(Exceptions.All);
            }
        }

        [Fact]
        public void TheEarnedHeroChoiceIsOfferedAndThePickedHeroIsUnlockedWithItsStarterCards()
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.ShowLandingScreen();
                HeroRewardChoiceConfigBuilder builder = client.Get<HeroRewardChoiceConfigBuilder>();
                Assert.Null(builder.BuildChoiceConfigForCurrentState());
                client.Get<FeatureUnlockUtils>().RecordFeatureUnlocked("F_UnlockPlantHero2");
                // As the game over flow offers it.
                builder.FixHeroUnlockUserTags();
                HeroRewardChoiceConfig config = builder.BuildChoiceConfigForCurrentState();
                client.Get<HeroRewardChoiceUnlockedSignal>().Dispatch(config, "LandingScreen");
                var loader = client.Get<ScreenLoader>();
                var queue = client.Get<ScreenTransitionQueue>();
                client.RunUntil(() => ScreenOpened.View<HeroRewardChoiceView>(loader, queue, "HeroRewardChoiceScreen") != null);
                HeroRewardChoiceView screen = ScreenOpened.View<HeroRewardChoiceView>(loader, queue, "HeroRewardChoiceScreen");
                Assert.Equal(new[] { "Sunflower", "Spudow" }, screen.RewardOptionsHeroIds);

                // Picked as the choice screen claims it: Sunflower is Solar and MegaGro, and of
                // the starter cards the player lacks only SunflowerScout (Solar).
                Dictionary<int, int> added = null;
                client.Get<AddHeroesToLocalPlayerInventorySignal>().Dispatch(new List<string> { "Sunflower" });
                client.Get<AddUnownedInitialCardsForHeroSignal>().Dispatch("Sunflower", cards => added = cards);

                Assert.Equal(new Dictionary<int, int> { { 4, 1 } }, added);
                PlayerInventory held = client.Get<PlayerInventoryHolder>().GetLocalPlayerInventory();
                Assert.True(PlayerInventoryUtility.HasHero("Sunflower", held.Heroes));
                Assert.Equal(1, held.Cards[4]);
                builder.FixHeroUnlockUserTags();
                Assert.Null(builder.BuildChoiceConfigForCurrentState());
            }
        }

        // Of each exclusive pair a player earns one hero: the third plant hero is offered from the
        // pair the second was not picked from.
        [Theory]
        [InlineData("Sunflower", "WallKnight", "Spudow")]
        [InlineData("Spudow", "Chomper", "Sunflower")]
        public void TheThirdPlantHeroChoiceOffersThePairTheSecondWasNotPickedFrom(string second, string offered, string orOffered)
        {
            using (AppClient client = AppClient.Start(Folder, Server))
            {
                client.Get<AddHeroesToLocalPlayerInventorySignal>().Dispatch(new List<string> { second });
                client.Get<FeatureUnlockUtils>().RecordFeatureUnlocked("F_UnlockPlantHero2");
                client.Get<FeatureUnlockUtils>().RecordFeatureUnlocked("F_UnlockPlantHero3");
                HeroRewardChoiceConfigBuilder builder = client.Get<HeroRewardChoiceConfigBuilder>();
                builder.FixHeroUnlockUserTags();

                HeroRewardChoiceConfig config = builder.BuildChoiceConfigForCurrentState();
                Assert.Equal(new[] { offered, orOffered }, config.HeroIds);
                Assert.Equal(UserTag.HasChosenThirdPlantHero, config.CompletionTag);
            }
        }
    }
}
