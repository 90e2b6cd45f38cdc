using System;
using BravoNor.DailyBattle;
using UnityEngine;
using Xunit;

namespace BravoNor.Tests.Quests
{
    // The daily battle of the shipped cycle (DataAssets/DailyBattle/DailyBattles: three battles a
    // day apart from 2026-01-01 00:00 UTC) follows the clock: the retry timer a loss starts runs out
    // after the default delay, and the day change detector tells of the next day's battle.
    [Collection("EngineLoop")]
    public class DailyBattleTests : IDisposable
    {
        private static readonly DateTime CycleStart = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly QuestsAreaContext Context = QuestsAreaContext.Start(c =>
        {
            // As DailyBattleBinder binds them.
            c.injectionBinder.Bind<DailyBattleConfigDataReaderService>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleConfigDataService>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleUtility>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleDayChangedSignal>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleDayChangeDetector>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleRetryTimer>().ToSingleton().CrossContext();
            c.injectionBinder.Bind<DailyBattleRetryTimerStatusChangedSignal>().ToSingleton().CrossContext();
        });

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void RetryTimerRunsOutAfterTheRetryDelay()
        {
            var timer = Context.Get<DailyBattleRetryTimer>();
            int changes = 0;
            Context.Get<DailyBattleRetryTimerStatusChangedSignal>().AddListener(() => changes++);
            Context.Clock.Now = CycleStart.AddHours(3);

            timer.Start();

            Assert.True(timer.IsActive);
            Assert.Equal(CycleStart.AddHours(4), timer.EligibleRetryTime);
            Context.Clock.Now = CycleStart.AddHours(3).AddMinutes(45);
            Assert.Equal(TimeSpan.FromMinutes(15), timer.GetTimeLeftBeforeRetry());
            Context.Clock.Now = CycleStart.AddHours(4);
            Assert.False(timer.IsActive);
            Assert.Equal(TimeSpan.Zero, timer.GetTimeLeftBeforeRetry());
            Assert.Equal(1, changes);
        }

        [Fact]
        public void DayChangeBringsTheNextBattleOfTheCycle()
        {
            var utility = Context.Get<DailyBattleUtility>();
            int dayChanges = 0;
            Context.Get<DailyBattleDayChangedSignal>().AddListener(() => dayChanges++);
            Context.Clock.Now = CycleStart.AddHours(23);
            Assert.Equal("PvE_Node_Plants", utility.FindCurrentBattle().NodeId);

            Context.Get<DailyBattleDayChangeDetector>().StartDetector();
            EngineLoop.RunFrames(60);
            Assert.Equal(0, dayChanges);

            Context.Clock.Now = CycleStart.AddHours(25);
            EngineLoop.RunFrames(60);

            Assert.Equal(1, dayChanges);
            DailyBattleCycleConfig cycle = utility.FindCurrentCycleAndBattleIndex(out int battleIndex);
            Assert.Equal("Cycle_001", cycle.Name);
            Assert.Equal(1, battleIndex);
            Assert.Equal("PvE_Node_Zombies", utility.FindCurrentBattle().NodeId);
            Assert.Equal(CycleStart.AddDays(2), utility.GetBattleEndTime(cycle, battleIndex));

            // Past the cycle's last day there is no battle.
            Context.Clock.Now = CycleStart.AddDays(3);
            Assert.Null(utility.FindCurrentBattle());
        }
    }
}
