using System;
using System.Collections.Generic;
using BravoNor.AgeGate;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DeckRecipes;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Progression;
using BravoNor.ProgressionScreen;
using BravoNor.Tests.Common;
using BravoNor.Tests.GameServer;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The HQ screens after the real boot against the servers' stand-in: the player enters an age at
    // the gate, the landing screen is shown, and each HQ screen opens through the program's own signal.
    [Collection("EngineLoop")]
    public class HeadQuartersTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly List<string> Exceptions = new List<string>();

        public HeadQuartersTests()
        {
            UnityEngine.Application.logMessageReceived += RecordException;
        }

        public void Dispose()
        {
            UnityEngine.Application.logMessageReceived -= RecordException;
            StandIn.Dispose();
        }

        private void RecordException(string condition, string stackTrace, LogType type)
        {
            if (type == LogType.Exception) Exceptions.Add(condition + "\n" + stackTrace);
        }

        // A player through the first run (the login offer and the prologue seen, the FTUE battles won
        // and their deck builder tutorials done) answers the boot's age gate, and the boot runs on to
        // the landing screen.
        internal static void Land(GameServer.Program program)
        {
            PlayerPrefs.SetInt("SeenLoginPrompt", 1);
            var user = program.Get<UserService>();
            foreach (UserTag tag in new[] { UserTag.ViewedPrologueNarrativeSequence, UserTag.HasCompletedDeckbuilderFtue1, UserTag.HasCompletedDeckbuilderFtue2, UserTag.HasCompletedDeckbuilderFtue3 })
                user.Tag(tag);
            var wins = program.Get<PvEProgressTracker>();
            for (int node = 0; node < 3; node++) wins.RecordWin(1, node);
            var ageGate = UnityEngine.Object.FindObjectOfType<AgeGateScreenView>();
            ageGate.AgeInput.text = "30";
            ageGate.HandleConfirmClicked();
            var loader = program.Get<ScreenLoader>();
            var queue = program.Get<ScreenTransitionQueue>();
            // The landing screen's own events (a first tutorial) may open over it.
            StandIn.RunFramesUntil(() => !queue.IsTransitionActive() && loader.GetScreenGrid().FindScreen("LandingScreen") != null);
            Assert.NotNull(loader.GetScreenGrid().FindScreen("LandingScreen"));
        }

        [Theory]
        [InlineData(NavigationType.PlantHq, "PlantProgression")]
        [InlineData(NavigationType.ZombieHq, "ZombieProgression")]
        public void TheHeadQuartersScreenOpensFromTheLandingScreen(NavigationType hq, string name)
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                Land(player);
                var loader = player.Get<ScreenLoader>();
                var queue = player.Get<ScreenTransitionQueue>();

                player.Get<NavigateToScreenSignal>().Dispatch(hq);
                StandIn.RunFramesUntil(() => ScreenOpened.View<ProgressionScreenView>(loader, queue, name) != null);

                Assert.NotNull(ScreenOpened.View<ProgressionScreenView>(loader, queue, name));
                Assert.Empty(Exceptions);
            }
        }

        // A player who owns the plant recipe's cards and hero has its recipe deck picked on Plant HQ:
        // the screen opens with it, and the map's node played opens the game screen.
        [Fact]
        public void PlantHeadQuartersOpensWithARecipeDeckPickedAndItsNodeOpensTheGame()
        {
            using (var player = new GameServer.Program(StandIn, "alice"))
            {
                Land(player);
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
                Assert.Empty(Exceptions);
            }
        }
    }
}
