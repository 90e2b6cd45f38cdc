using System.IO;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Identity;
using BravoNor.Inventory;
using BravoNor.Quests;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // A quest the game's server (the stand-in, from DataAssets/Quests/QuestDefinitions:
    // Quest_WinTwoGames, two won games, a gem reward) hands out is advanced by each won battle and,
    // turned in, grants its reward, which the inventory sync that follows brings to the player.
    [Collection("EngineLoop")]
    public class QuestTests : System.IDisposable
    {
        private readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start(Path.Combine(App.RepositoryRoot(), "Assets", "Resources", "DataAssets", "Quests", "QuestDefinitions"));
        private readonly App App;

        public QuestTests()
        {
            App = new App("1001", Server.BaseUrl);
        }

        public void Dispose()
        {
            App.Dispose();
            Server.Dispose();
        }

        [Fact]
        public void TwoWinsCompleteTheQuestAndTurningItInGrantsItsReward()
        {
            App.OnMainThread(() =>
            {
                QuestEventConfig won = HandOutTheQuest();
                QuestReward reward = App.Get<QuestProvider>().GetQuestReward("Quest_WinTwoGames");
                Assert.Equal(25, reward.gems);

                App.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
                // Half done, the quest is not turned in.
                App.Get<TurnInPendingQuestsSignal>().Dispatch();
                Assert.Contains("Quest_WinTwoGames", App.Get<QuestProvider>().GetActiveQuests());
                App.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
                Assert.Equal(QuestProgression.ProgressionState.PendingTurnIn, App.Get<QuestProgressUtils>().GetUpdatedProgressionState("Quest_WinTwoGames"));

                var inventory = App.Get<PlayerInventoryHolder>();
                int gems = inventory.GetLocalPlayerInventory().GetTotalGems();
                bool turnedIn = false;
                App.Get<QuestRedemptionCompletedSignal>().AddListener(() => turnedIn = true);
                App.Get<TurnInPendingQuestsSignal>().Dispatch();
                App.RunFramesUntil(() => turnedIn);
                Assert.DoesNotContain("Quest_WinTwoGames", App.Get<QuestProvider>().GetActiveQuests());
                Assert.Equal(1, App.Get<UserService>().GetTagValue(UserTag.TotalQuestsCompleted));

                // The wallet sync the turn-in asks for goes only when the client holds changes of
                // its own; the player's next inventory sync brings what the server granted.
                bool? fetched = null;
                App.Get<SyncPlayerInventorySignal>().Dispatch(new SyncRequest(success => fetched = success) { LevelRequired = SyncLevelRequired.AlwaysTry });
                App.RunFramesUntil(() => fetched.HasValue);
                Assert.Equal(gems + 25, inventory.GetLocalPlayerInventory().GetTotalGems());
            });
        }

        [Fact]
        public void ARefreshCountsAgainstTheTwentyHourLimitAlsoWhenTheServerRefusesIt()
        {
            App.OnMainThread(() =>
            {
                HandOutTheQuest();
                var quests = App.Get<QuestProvider>();
                Assert.True(quests.CanRefresh("Quest_WinTwoGames"));

                // The server holds no other quest to put in its place.
                quests.RefreshQuest("Quest_WinTwoGames");
                App.RunFramesUntil(() => !quests.IsRefreshing);

                App.Clock.Now = App.Clock.Now.AddHours(19);
                Assert.False(quests.CanRefresh("Quest_WinTwoGames"));
                App.Clock.Now = App.Clock.Now.AddHours(1);
                Assert.True(quests.CanRefresh("Quest_WinTwoGames"));
            });
        }

        // The server's progress reply lists every quest it holds for the player, also one the
        // device does not hold yet; the held quest still takes the server's progress.
        [Fact]
        public void TheServersProgressReachesTheHeldQuestAlsoWhenTheReplyListsOneNotHeld()
        {
            App.OnMainThread(() =>
            {
                HandOutTheQuest();
                var reply = new AwardedQuests();
                reply.Quests.Add(new IndividualQuest { Id = "Quest_NotHeld", Progress = { 1 } });
                reply.Quests.Add(new IndividualQuest { Id = "Quest_WinTwoGames", Progress = { 1 } });

                App.Get<QuestProgressDtoTranslator>().FromDto(reply, App.Get<QuestProgressHolder>().GetProgress());
                Assert.Equal(1, App.Get<QuestProgressUtils>().GetTotalQuestProgress("Quest_WinTwoGames"));
            });
        }

        // A quest of two events is ready once one of them reaches its own goal: a win, half the
        // won-games goal of 2, does not meet it for reaching the other event's goal of 1.
        [Fact]
        public void AWinShortOfItsOwnGoalDoesNotCompleteTheQuestByAnotherEventsGoal()
        {
            App.OnMainThread(() =>
            {
                QuestEventConfig won = HandOutTheQuest();
                App.Get<QuestDataService>().GetQuest("Quest_WinTwoGames").QuestEvents.Add(new QuestEventConfigAdapter { QuestId = "Quest_WinTwoGames", EventId = "PlayOneGame", Goal = 1 });

                App.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
                Assert.Equal(QuestProgression.ProgressionState.InProgress, App.Get<QuestProgressUtils>().GetUpdatedProgressionState("Quest_WinTwoGames"));
            });
        }

        // The player's quest from the server, as the boot's quest step asks the sync coordinator
        // for it once the boot has loaded the player's quest progress; its won-game event.
        private QuestEventConfig HandOutTheQuest()
        {
            // Quests come to a player past the first run, once the Plant HQ unlock narrative is seen.
            App.Get<UserService>().Tag(UserTag.PlantHqUnlocked);
            bool synced = false;
            App.Get<ISyncCoordinator>().RequestSyncLevel(SyncDataType.Quests, SyncLevelRequired.AlwaysTry, results => synced = true);
            App.Get<ISyncCoordinator>().SyncData();
            App.RunFramesUntil(() => synced);
            Assert.Contains("Quest_WinTwoGames", App.Get<QuestProvider>().GetActiveQuests());
            return App.Get<QuestDataService>().GetQuest("Quest_WinTwoGames").QuestEvents[0];
        }
    }
}
