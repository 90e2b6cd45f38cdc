using System;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.ProgressionScreen;
using BravoNor.Tests.Common;
using BravoNor.Tests.GameServer;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The HQ screens after the real boot against the servers' stand-in: the player enters an age at
    // the gate, the landing screen is shown, and each HQ screen opens through the program's own signal.
    [Collection("EngineLoop")]
    public class HeadQuartersTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            StandIn.Dispose();
        }

        [Theory]
        [InlineData(NavigationType.PlantHq, "PlantProgression")]
        [InlineData(NavigationType.ZombieHq, "ZombieProgression")]
        public void TheHeadQuartersScreenOpensFromTheLandingScreen(NavigationType hq, string name)
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                LandingTests.Land(player);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();

                player.Get<NavigateToScreenSignal>().Dispatch(hq);
                StandIn.RunFramesUntil(() => ScreenOpened.View<ProgressionScreenView>(loader, queue, name) != null);

                Assert.NotNull(ScreenOpened.View<ProgressionScreenView>(loader, queue, name));
                Assert.Empty(Exceptions.All);
            }
        }

        // A player who owns the plant recipe's cards and hero has its recipe deck picked on Plant HQ:
        // the screen opens with it, and the map's node played opens the game screen.
        [Fact]
        public void PlantHeadQuartersOpensWithARecipeDeckPickedAndItsNodeOpensTheGame()
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                LandingTests.Land(player);
                PlayerInventory delta = player.Get<PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                foreach (int card in new[] { 1, 2, 3, 6 }) delta.Cards[card] = 4;
                delta.Heroes["Penelopea"] = 1;
                bool? synced = null;
                player.Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(success => synced = success) { LevelRequired = SyncLevelRequired.AlwaysTry });
                StandIn.RunFramesUntil(() => synced.HasValue);
                Assert.True(synced);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();

                player.Get<NavigateToScreenSignal>().Dispatch(NavigationType.PlantHq);
                StandIn.RunFramesUntil(() => ScreenOpened.View<ProgressionScreenView>(loader, queue, "PlantProgression") != null);

                Assert.NotNull(ScreenOpened.View<ProgressionScreenView>(loader, queue, "PlantProgression"));
                Assert.NotNull(player.Get<RecipeDeckAssociator>().GetRecipeAssociatedWithDeck(player.Get<PreGamePlayerSelectionModel>().DeckId));

                // The game screen, next in the queue, opens with the game's root.
                player.Get<ShowWhatsAfterProgressionScreenSignal>().Dispatch(player.Get<GameConfig>().ProgressionNode);
                StandIn.RunFramesUntil(() => ScreenOpened.View<GameRoot>(loader, queue, "Game", false) != null);

                Assert.NotNull(ScreenOpened.View<GameRoot>(loader, queue, "Game", false));
                Assert.Empty(Exceptions.All);
            }
        }
    }
}
