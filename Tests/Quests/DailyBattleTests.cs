using System;
using BravoNor.DailyBattle;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.PVE;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The daily battle of the shipped cycle (DataAssets/DailyBattle/DailyBattles: three battles a
    // day apart from 2026-01-01 00:00 UTC) follows the clock: the retry timer a loss starts runs out
    // after the default delay, and the day change detector tells of the next day's battle, which
    // the battle's start signal then sets up for play. The program is booted against the game's
    // servers' stand-in.
    [Collection("EngineLoop")]
    public class DailyBattleTests : IDisposable
    {
        private static readonly DateTime CycleStart = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly global::GameServer.GameServer Server = global::GameServer.GameServer.Start();
        private readonly App App;

        public DailyBattleTests()
        {
            App = new App("1001", Server.BaseUrl);
        }

        public void Dispose()
        {
            App.Dispose();
            Server.Dispose();
        }

        // The daily battle's signal (the landing screen's daily battle button sends it) opens the
        // daily battle screen on the cycle's battles: none of its three won yet.
        [Fact]
        public void TheDailyBattleSignalOpensTheScreenOnTheCyclesBattles()
        {
            var screens = App.Get<ScreenLoader>();
            var queue = App.Get<ScreenTransitionQueue>();
            var faults = App.ExceptionsLogged(() => App.OnMainThread(() =>
            {
                App.Get<ShowDailyBattleScreenSignal>().Dispatch();
                App.RunFramesUntil(() => Tests.Common.ScreenOpened.View<DailyBattleScreenView>(screens, queue, "DailyBattle") != null);
            }));
            DailyBattleScreenView view = Tests.Common.ScreenOpened.View<DailyBattleScreenView>(screens, queue, "DailyBattle");
            Assert.NotNull(view);
            Assert.Empty(faults);
            Assert.Equal("0 / 3", view.WinsCounterLabel.text);
        }

        [Fact]
        public void RetryTimerRunsOutAfterTheRetryDelay()
        {
            var timer = App.Get<DailyBattleRetryTimer>();
            int changes = 0;
            App.Get<DailyBattleRetryTimerStatusChangedSignal>().AddListener(() => changes++);
            App.Clock.Now = CycleStart.AddHours(3);

            timer.Start();

            Assert.True(timer.IsActive);
            Assert.Equal(CycleStart.AddHours(4), timer.EligibleRetryTime);
            App.Clock.Now = CycleStart.AddHours(3).AddMinutes(45);
            Assert.Equal(TimeSpan.FromMinutes(15), timer.GetTimeLeftBeforeRetry());
            App.Clock.Now = CycleStart.AddHours(4);
            Assert.False(timer.IsActive);
            Assert.Equal(TimeSpan.Zero, timer.GetTimeLeftBeforeRetry());
            Assert.Equal(1, changes);
        }

        [Fact]
        public void DayChangeBringsTheNextBattleOfTheCycle()
        {
            var utility = App.Get<DailyBattleUtility>();
            int dayChanges = 0;
            App.Get<DailyBattleDayChangedSignal>().AddListener(() => dayChanges++);
            App.Clock.Now = CycleStart.AddHours(23);
            Assert.Equal("PvE_Node_Plants", utility.FindCurrentBattle().NodeId);

            App.Get<DailyBattleDayChangeDetector>().StartDetector();
            EngineLoop.RunFrames(60);
            Assert.Equal(0, dayChanges);

            App.Clock.Now = CycleStart.AddHours(25);
            EngineLoop.RunFrames(60);

            Assert.Equal(1, dayChanges);
            DailyBattleCycleConfig cycle = utility.FindCurrentCycleAndBattleIndex(out int battleIndex);
            Assert.Equal("Cycle_001", cycle.Name);
            Assert.Equal(1, battleIndex);
            Assert.Equal(CycleStart.AddDays(2), utility.GetBattleEndTime(cycle, battleIndex));

            bool selected = false;
            App.Get<NodeSelectedForPlaySignal>().AddListener(() => selected = true);
            App.Get<StartDailyBattleNodeSignal>().Dispatch(new StartDailyBattleCommandParams { CycleId = cycle.Name, BattleIndex = battleIndex });
            Assert.True(selected);
            Assert.Equal("PvE_Node_Zombies", App.Get<GameConfig>().ProgressionNode.NodeId);
            Assert.Equal(PveMode.DailyBattle, App.Get<BravoNor.MatchType>().GetPveMode());

            // Past the cycle's last day there is no battle.
            App.Clock.Now = CycleStart.AddDays(3);
            Assert.Null(utility.FindCurrentBattle());
        }
    }
}
