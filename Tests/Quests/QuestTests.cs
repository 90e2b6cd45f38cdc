using System;
using System.IO;
using System.Threading;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.Quests;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // A quest handed out by the game's server (the stand-in, from DataAssets/Quests/QuestDefinitions:
    // Quest_WinTwoGames, two won games) is advanced by each battle's result and, once done, turned
    // in to the server, which the client then counts and drops from its active quests.
    [Collection("EngineLoop")]
    public class QuestTests : IDisposable
    {
        private readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start(Path.Combine(App.RepositoryRoot(), "001_BravoNor", "Resources", "DataAssets", "Quests", "QuestDefinitions"));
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
        public void TwoWinsCompleteTheQuestAndTurningItInCountsIt()
        {
            // The boot loads the player's quest progress once the sign-in goes through.
            var loaded = App.Get<QuestProgressHolder>().GetProgress();
            RunFramesUntil(() => App.Get<QuestProgressHolder>().GetProgress() != loaded);
            // Quests come to a player past the first run, with Plant HQ unlocked.
            App.Get<UserService>().Tag(UserTag.PlantHqUnlocked);
            bool? synced = null;
            App.Get<SyncQuestsSignal>().Dispatch(new SyncRequest(success => synced = success));
            RunFramesUntil(() => synced.HasValue);
            var quests = App.Get<ClientQuestHolder>();
            Assert.Contains(quests.Quests, quest => quest.Id == "Quest_WinTwoGames");

            QuestEventConfig won = App.Get<QuestDataService>().GetQuest("Quest_WinTwoGames").QuestEvents[0];
            var progress = App.Get<QuestProgressUtils>();
            App.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
            Assert.Equal(QuestProgression.ProgressionState.InProgress, progress.GetUpdatedProgressionState("Quest_WinTwoGames"));
            App.Get<RecordQuestProgressSignal>().Dispatch(won, 1);
            Assert.Equal(QuestProgression.ProgressionState.PendingTurnIn, progress.GetUpdatedProgressionState("Quest_WinTwoGames"));

            bool turnedIn = false;
            App.Get<QuestRedemptionCompletedSignal>().AddListener(() => turnedIn = true);
            App.Get<TurnInPendingQuestsSignal>().Dispatch();
            RunFramesUntil(() => turnedIn);

            Assert.DoesNotContain(quests.Quests, quest => quest.Id == "Quest_WinTwoGames");
            Assert.Equal(1, App.Get<UserService>().GetTagValue(UserTag.TotalQuestsCompleted));
        }

        private static void RunFramesUntil(Func<bool> done)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(15))
            {
                EngineLoop.Step();
                Thread.Sleep(5);
            }
        }
    }
}
