using System;
using System.Reflection;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Utilities;
using BravoNor.Game;
using BravoNor.GameOver;
using BravoNor.Identity;
using BravoNor.Matchmaking;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using BravoNor.Tests.Common;
using BravoNor.Tests.Quests;
using strange.extensions.injector.api;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.GameServer
{
    // A ranked PvP match through the program's own flow after the real boot, against the servers'
    // stand-in: the arena button's signal, the mode select screen, matchmaking asked for by the
    // matchmaking screen's mediator, the versus screen, the match with a second player (a bare client
    // that ends its first turn, takes the local side's plays and concedes), the local side played by
    // the computer as the debug menu's "PVP/AI Enabled" sets it, then the game over flow with the
    // ranked stars synced with the server.
    [Collection("EngineLoop")]
    public class PvpMatchTests : IDisposable
    {
        private readonly StandIn StandIn = new StandIn();

        public void Dispose()
        {
            typeof(DefineReader).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new DefineReader());
            StandIn.Dispose();
        }

        [Fact]
        public void ARankedMatchWonByTheOpponentsConcessionEndsWithAStarKeptByTheServer()
        {
            BravoNor.Launcher.Program.PlayCheatsBuild();
            var bob = new MatchmakingTests.Recorder();
            IInjectionBinder bobClient = MatchmakingTests.CreateClient(StandIn, "bob", bob);
            // The other player plays the match node's zombie hero and deck.
            bobClient.GetInstance<PvpModel>().PlayerSelectionData = new PlayerSelectionData { PlayerId = "bob", PlayerName = "bob", Faction = FactionType.Zombies };
            bobClient.GetInstance<IMatchmakingClient>().FindMatchAsync();
            StandIn.RunFramesUntil(() => bob.Calls.Contains("Waiting"));
            using (var alice = new Program(StandIn, "alice"))
            {
                // A player who owns the plant recipe's cards and hero, its deck picked for PvP.
                BravoNor.Tests.Common.LandingTests.Land(alice);
                var delta = alice.Get<BravoNor.Inventory.PlayerInventoryDeltaHolder>().GetLocalPlayerInventory();
                foreach (int card in new[] { 1, 2, 3, 6 }) delta.Cards[card] = 4;
                delta.Heroes["Penelopea"] = 1;
                bool? synced = null;
                alice.Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(success => synced = success) { LevelRequired = SyncLevelRequired.AlwaysTry });
                StandIn.RunFramesUntil(() => synced.HasValue);
                BravoNor.Launcher.AutomatedGame.TapDebugEntry(alice.Context, "PVP/AI Enabled");
                var loader = alice.Get<ScreenLoader>();
                var queue = alice.Get<ScreenTransitionQueue>();

                // The landing screen's arena button tapped; the first-time intro over the mode select screen, closed.
                UnityEngine.Object.FindObjectOfType<BravoNor.LandingScreen.LandingScreenArenaView>().HandleButtonClicked();
                PvpIntroScreenView intro = null;
                StandIn.RunFramesUntil(() => (intro = ScreenOpened.View<PvpIntroScreenView>(loader, queue, "PvpIntro")) != null);
                intro.CloseScreen();
                PvpModeSelectView select = null;
                StandIn.RunFramesUntil(() => (select = ScreenOpened.View<PvpModeSelectView>(loader, queue, "PvpModeSelect")) != null);
                select.SendSelectModeNotification("Ranked");
                select.SendPlayNotification();
                StandIn.RunFramesUntil(() => bob.Calls.Contains("Started"));
                BravoNor.VersusScreen.VersusScreenView versus = null;
                StandIn.RunFramesUntil(() => (versus = UnityEngine.Object.FindObjectOfType<BravoNor.VersusScreen.VersusScreenView>()) != null && versus.ZombieProfileAttachPoint.GetComponentInChildren<PvpProfileView>() != null);
                BaseGameRoot root = null;
                StandIn.RunFramesUntil(() => (root = UnityEngine.Object.FindObjectOfType<PvPGameRoot>()) != null);
                var game = (GameContext)root.context;
                bool begun = false;
                game.GetStartGameSignal().AddOnce(() => begun = true);
                StandIn.RunFramesUntil(() => begun);

                // The other player's client, bound as the PvP game context binds it, ends its
                // mulligan and its zombie turn, takes the local side's plays, then concedes.
                PvpClientBinder.BindDependencies(bobClient.injector);
                PvpClientBinder.BindServices(bobClient.injector);
                MatchmakingTests.Taken bobRules = MatchmakingTests.TakePlays(bobClient);
                bobClient.GetInstance<PvpMessagePoller>().PollForMessages();
                int bobPlayer = game.injectionBinder.GetInstance<GameModel>().OpponentPlayerId;
                bobClient.GetInstance<EndMulliganService>().Process(new Play { Type = PlayType.EndMulligan, PlayerId = bobPlayer });
                bobClient.GetInstance<EndTurnService>().Process(new Play { Type = PlayType.EndMainPhase, PlayerId = bobPlayer });
                StandIn.RunFramesUntil(() => bobRules.Plays.Exists(play => play.PlayerId != bobPlayer));
                bobClient.GetInstance<ConcedeService>().Process(new Play { Type = PlayType.Concede, PlayerId = bobPlayer });
                var facade = game.injectionBinder.GetInstance<GameFacade>();
                StandIn.RunFramesUntil(() => facade.GetCurrentBlockingEffect() is ConcedeEffect);
                // The board's game over animation reports the concession; where its replay does
                // not get there (the engine stand-in's animators play no controller), its report
                // is sent here, as the automated battle's host does.
                bool reported = false;
                game.injectionBinder.GetInstance<OpponentConcededSignal>().AddOnce(result => reported = true);
                for (int frame = 0; frame < 300 && !reported; frame++) EngineLoop.Step();
                if (!reported) game.injectionBinder.GetInstance<OpponentConcededSignal>().Dispatch(MatchResult.Win);
                YouWonScreenView won = null;
                StandIn.RunFramesUntil(() => (won = ScreenOpened.View<YouWonScreenView>(loader, queue, ScreenName.PVE_YOU_WON, false)) != null);
                string result = loader.GetTopScreen()?.Name;

                // The won screen's animation ends: the view ends the screen, and the ranked stars screen is next.
                BravoNor.Launcher.AutomatedGame.FinishWonLostAnimation(won);
                StarRewardsScreenView stars = null;
                StandIn.RunFramesUntil(() => (stars = ScreenOpened.View<StarRewardsScreenView>(loader, queue, ScreenName.STAR_REWARDS)) != null);
                // The next start's sync reads the standing the server kept.
                alice.Get<PvpDataService>().UpdatePvpData(new PvpData());
                bool? pvpSynced = null;
                alice.Get<SyncPvPSignal>().Dispatch(new SyncRequest(success => pvpSynced = success));
                StandIn.RunFramesUntil(() => pvpSynced.HasValue);

                // The versus screen showed the players with their ranked profiles.
                Assert.Equal("alice", versus.PlantPlayerName.text);
                Assert.NotNull(versus.PlantProfileAttachPoint.GetComponentInChildren<PvpProfileView>());
                Assert.Contains(bobRules.Plays, play => play.PlayerId != bobPlayer);
                Assert.IsType<ConcedeEffect>(facade.GetCurrentBlockingEffect());
                Assert.Equal(ScreenName.PVE_YOU_WON, result);
                Assert.Equal("1", stars.StarChangeText);
                Assert.True(pvpSynced);
                PvpData standing = alice.Get<PvpDataService>().GetPvpData();
                Assert.Equal(new[] { 1, 1 }, new[] { standing.Rank, standing.Stars });
            }
        }
    }
}
