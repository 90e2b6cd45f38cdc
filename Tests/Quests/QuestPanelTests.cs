using System.Linq;
using BravoNor.Common;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Quests;
using BravoNor.Tests.Common;
using BravoNor.Tests.GameServer;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The player's quest in its panel, after the real boot against the servers' stand-in: a player
    // past the first run (the Plant HQ unlocked, so quests come to them) lands, and the boot's quest
    // step has brought the quest the server hands out, Quest_WinTwoGames. The quest screen shows it
    // and overlays its featured offer; after two won games the game over flow's quest rollup shows
    // it, and its collect button collects its rewards.
    [Collection("EngineLoop")]
    public class QuestPanelTests : System.IDisposable
    {
        private readonly StandIn StandIn = new StandIn();
        private readonly LoggedExceptions Exceptions = new LoggedExceptions();

        public void Dispose()
        {
            Exceptions.Dispose();
            StandIn.Dispose();
        }

        [Fact]
        public void TheQuestScreenShowsThePlayersQuestInAPanel()
        {
            using (var player = Landed())
            {
                player.Get<ShowQuestScreenSignal>().Dispatch();
                QuestScreenView screen = null;
                StandIn.RunFramesUntil(() => (screen = ScreenOpened.View<QuestScreenView>(player.Get<ScreenLoader>(), player.Get<ScreenTransitionQueue>(), "QuestScreen")) != null);

                Assert.Equal("Win Two Games", screen.ActivePanels[0].TitleText.text);

                // Its sku button overlays the featured offer, whose collapse button closes it.
                screen.OnSkuButtonPressed();
                QuestFeaturedSkuScreenView offer = null;
                StandIn.RunFramesUntil(() => (offer = ScreenOpened.View<QuestFeaturedSkuScreenView>(player.Get<ScreenLoader>(), player.Get<ScreenTransitionQueue>(), "QuestFeaturedSkuScreen")) != null);
                offer.OnCollapseButtonPressed();
                StandIn.RunFramesUntil(() => ScreenOpened.View<QuestScreenView>(player.Get<ScreenLoader>(), player.Get<ScreenTransitionQueue>(), "QuestScreen") != null);
                Assert.Equal("QuestScreen", player.Get<ScreenLoader>().GetTopScreen().Name);
                Assert.Empty(Exceptions.All);
            }
        }

        // The won games recorded as the game's quest processor records each won game, between the
        // snapshots of the quest progress that the game's setup and end take; the game over flow's
        // server step turns the quest in, and its rewards reach the inventory. The collect
        // button shows once the panel's progress has run to the goal, and its rewards fly to the top
        // HUD's gem counter.
        [Fact]
        public void AfterTwoWinsTheRollupShowsTheQuestAndItsCollectButtonCollectsItsRewards()
        {
            using (var player = Landed())
            {
                QuestEventConfig won = player.Get<QuestDataService>().GetQuest("Quest_WinTwoGames").QuestEvents[0];
                Execute(player, new SnapshotInitialQuestProgressCommand());
                player.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
                player.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
                Execute(player, new SnapshotFinalQuestProgressCommand());
                int gems = 0;
                player.Get<AnimateGemIncreaseSignal>().AddListener(amount => gems += amount);
                var inventory = player.Get<BravoNor.Inventory.PlayerInventoryHolder>();
                int held = inventory.GetLocalPlayerInventory().GetTotalGems();
                // The game over flow's server step turns the completed quest in and syncs, then its
                // quest rollup comes.
                bool synced = false;
                player.Get<BravoNor.GameOver.RunPostGameServerInteractionsSignal>().Dispatch(() => synced = true);
                StandIn.RunFramesUntil(() => synced);
                player.Get<DoGameOverQuestRollupFlowSignal>().Dispatch();
                QuestRollupScreenStrangeView opened = null;
                StandIn.RunFramesUntil(() => (opened = ScreenOpened.View<QuestRollupScreenStrangeView>(player.Get<ScreenLoader>(), player.Get<ScreenTransitionQueue>(), "QuestRollupScreen")) != null);
                QuestRollupScreenView rollup = opened.View;
                QuestPanelView panel = rollup.GetPanelHolder(0).AttachPoint.GetComponentInChildren<QuestPanelView>();
                Assert.Equal("Win Two Games", panel.TitleText.text);
                StandIn.RunFramesUntil(() => panel.CollectButton.activeSelf);
                panel.HandleCollectButtonTapped();
                StandIn.RunFramesUntil(() => rollup.ContinueButton.gameObject.activeSelf);

                Assert.Equal(25, gems);
                Assert.Equal(held + 25, inventory.GetLocalPlayerInventory().GetTotalGems());
                Assert.True(rollup.ContinueButton.gameObject.activeSelf);
                Assert.Empty(Exceptions.All);
            }
        }

        // A command of the game context's setup and game end chains, on the quest progress they snapshot.
        private static void Execute(GameServer.Program player, strange.extensions.command.impl.Command command)
        {
            player.Context.injectionBinder.injector.Inject(command);
            command.Execute();
        }

        private GameServer.Program Landed()
        {
            var player = new GameServer.Program(StandIn, "alice");
            player.Get<UserService>().Tag(UserTag.PlantHqUnlocked);
            Assert.NotNull(LandingTests.Land(player));
            StandIn.RunFramesUntil(() => player.Get<QuestProvider>().GetActiveQuests().Contains("Quest_WinTwoGames"));
            return player;
        }
    }
}
