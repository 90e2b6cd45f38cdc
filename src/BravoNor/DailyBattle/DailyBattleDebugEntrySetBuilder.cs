/*
 * Builds the "Daily Battles" branch of the debug menu: global switches, an anti-cheat info node,
 * one subtree per configured cycle with per-battle actions, and retry-timer controls. Time jumps
 * never change the clock itself. They store a seconds offset in
 * DebugConfig.DailyBattlesCurrentTimeOffset, computed against DateTimeFactory.UtcNow, and each
 * jump also wipes the anti-cheat last-win time. Completion toggles go through
 * DailyBattleProgressUtility, which writes local debug progress or dispatches to the server
 * depending on the UseDebugDailyBattleProgress toggle. Most labels are lambdas, so they read live
 * state when evaluated rather than when the menu is built.
 */
using System;
using System.Collections.Generic;
using BravoNor.Cheats;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using strange.extensions.context.api;

namespace BravoNor.DailyBattle
{
    /// <summary>
    /// AddEntries and the menu callbacks use the injected properties directly, so injection must be
    /// complete before AddEntries is called.
    /// </summary>
    public class DailyBattleDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public DailyBattleConfigDataService DailyBattleConfigDataService { private get; set; }

        [Inject]
        public DailyBattleUtility DailyBattleUtility { private get; set; }

        [Inject]
        public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

        [Inject]
        public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }


        /// <summary>
        /// Cycles are enumerated once here, so the per-cycle nodes reflect the config as it was
        /// when this ran.
        /// </summary>
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            var dailyBattleSystemConfig = DailyBattleConfigDataService.GetDailyBattleSystemConfig();

            // Zeroing the offset returns daily-battle time to the real clock.
            entrySet.AddActionEntry("Daily Battles/000ClearOverrides", "-Clear Overrides-", ClearBattleOverrides);

            // The toggle writes straight into DebugConfig. It changes which progress store
            // DailyBattleProgressUtility reads and writes, and does not touch the saved progress
            // itself.
            entrySet.AddToggleEntry("Daily Battles/010UseLocalState", "Local Progress (Ignore Server)", DebugConfig.UseDebugDailyBattleProgress, (arg) => DebugConfig.UseDebugDailyBattleProgress = arg);

            // The stored last-win value is UTC and is converted to local time only for display.
            var antiCheatNode = entrySet.AddDetailListEntry("Daily Battles/020AntiCheatInfo", new LabelProvider(() => $"Anti-cheat last win: {LocalDataProvider.GetLocalData().LastDailyBattleCompletionUtc.ToLocalTime()}"),
                GetAntiCheatDescription);
            antiCheatNode.AlwaysRefreshLabel = true;
            // Setting the last win to DateTime.MinValue means no mission falls on or before it.
            entrySet.AddActionEntry("Daily Battles/020AntiCheatInfo/010_Reset", "Reset", ResetLastBattleCompletionTime);

            // Copies the dictionary values into a list, in the dictionary's enumeration order.
            List<DailyBattleCycleConfig> dailyBattleCycles = new List<DailyBattleCycleConfig>(dailyBattleSystemConfig.Cycles.Values);

            foreach (var cycle in dailyBattleCycles)
            {
                var nodePath = $"Daily Battles/{GetNodeNameForCycle(cycle)}";
                // foreach gives each iteration its own cycle variable, so each label lambda keeps
                // its own cycle.
                entrySet.AddInfoEntry(nodePath, new LabelProvider(() => GetNodeLabelForCycle(cycle)));
                AddEntriesForCycle(entrySet, nodePath, cycle);
            }

            // Jumps past the end of the latest cycle; see SetTimeToEndOfSchedule.
            entrySet.AddActionEntry("Daily Battles/ZZASetToEndOfRunway", "Set Time to End of Schedule", SetTimeToEndOfSchedule);
            // Only sets the pending-reward flag and saves it; no reward is granted here.
            entrySet.AddActionEntry("Daily Battles/ZZBFakeOfflineReward", "Fake Pending Online Reward", FakePendingOnlineReward);
            entrySet.AddInfoEntry("Daily Battles/ZZZRetryTimer", "Retry Timer");
            // Shows the remaining TimeSpan while the timer is active, otherwise the word
            // "inactive".
            entrySet.AddInfoEntry("Daily Battles/ZZZRetryTimer/000_Time", new LabelProvider(() => $"Retry Timer:\n{(DailyBattleRetryTimer.IsActive ? DailyBattleRetryTimer.GetTimeLeftBeforeRetry().ToString() : "inactive")}"))
                .AlwaysRefreshLabel = true;
            // Start and Clear are bound as method groups to the timer instance injected at build
            // time.
            entrySet.AddActionEntry("Daily Battles/ZZZRetryTimer/010_Start", "Start Timer", DailyBattleRetryTimer.Start);
            entrySet.AddActionEntry("Daily Battles/ZZZRetryTimer/020_Clear", "Clear Timer", DailyBattleRetryTimer.Clear);
        }

        /// <summary>
        /// Detail lines for the anti-cheat node. The reset described in the second line is
        /// ResetLastBattleCompletionTime, which ForceToTargetTime calls.
        /// </summary>
        private List<string> GetAntiCheatDescription() => new List<string>()
        {
            "We block playing the missions that occur on or before the last known win time to prevent cheating by adjusting your device clock",
            "Using cheats to jump to a battle will also reset the win time to avoid blocking testing"
        };

        private void FakePendingOnlineReward()
        {
            LocalDataProvider.GetLocalData().AwaitingDailyBattleBoosterReward = true;
            LocalDataProvider.PersistLocalData();
        }

        /// <summary>
        /// A cycle ends at its start plus one day per battle. For example, a cycle starting at
        /// epoch 1000000 with 7 battles ends at 1000000 + 7*86400 = 1604800. The latest end across
        /// all cycles wins. With no cycles the target stays 0, the Unix epoch.
        /// </summary>
        private void SetTimeToEndOfSchedule()
        {
            DailyBattleSystemConfig dailyBattleSystemConfig = DailyBattleConfigDataService.GetDailyBattleSystemConfig();
            long latestCycleEnd = 0;
            foreach (var cycle in dailyBattleSystemConfig.Cycles.Values)
            {
                var cycleStartSentinel = DateTimeUtils.ToEpochTimeSecondsInt64(DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate).AddDays(cycle.Battles.Count));
                if (cycleStartSentinel > latestCycleEnd)
                {
                    latestCycleEnd = cycleStartSentinel;
                }
            }
            // Unlike ForceBattleJustStarted, this does not reset today's attempt count.
            ForceToTargetTime(latestCycleEnd);
        }

        private void AddEntriesForCycle(DebugMenuEntrySet entrySet, string nodePath, DailyBattleCycleConfig cycle)
        {
            // One node per battle, named by zero-padded index, e.g. 000Battle003.
            for (var battleIdx = 0; battleIdx < cycle.Battles.Count; ++battleIdx)
            {
                var battleNodePath = nodePath + $"/000Battle{battleIdx:D3}";
                // A for-loop variable is one variable shared by all iterations. Without this copy,
                // every lambda would see battleIdx after the loop, which equals Battles.Count and
                // is out of range.
                var localIndex = battleIdx; // closure capture
                var editStatusEntry = entrySet.AddInfoEntry(battleNodePath, new LabelProvider(() => GetNodeLabelForBattle(cycle, localIndex)));
                editStatusEntry.AlwaysRefreshLabel = true;
                AddEntriesForBattle(entrySet, battleNodePath, cycle, localIndex);
            }

            // Cumulative rewards are listed as static text via the rewards object's ToString, with
            // no actions.
            foreach (var rollupReward in cycle.CumulativeRewards)
            {
                string rollupId = rollupReward.Key;
                DailyBattleRewards rollupRewardData = rollupReward.Value;
                var rollupNodePath = nodePath + $"/005RollupReward{rollupId}";
                entrySet.AddInfoEntry(rollupNodePath, $"{rollupId}: {rollupRewardData}");
            }
        }

        private void AddEntriesForBattle(DebugMenuEntrySet entrySet, string nodePath, DailyBattleCycleConfig cycle, int battleIndex)
        {
            // Just Started jumps to the start of the battle's day. Almost Done jumps to one minute
            // before the next day begins.
            entrySet.AddActionEntry(nodePath + "/0000ForceActive", "*Force Just Started*", () => ForceBattleJustStarted(cycle, battleIndex));
            entrySet.AddActionEntry(nodePath + "/0001ForceAlmostDone", "*Force Almost Done*", () => ForceBattleAlmostDone(cycle, battleIndex));
            // The action reads the current state and writes its inverse. In server mode,
            // SetBattleComplete dispatches the same signal whether the new value is true or false.
            var toggleCompleteEntry = entrySet.AddActionEntry(nodePath + "/0010ToggleComplete",
                new LabelProvider(() => $"Completed\n[{(DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), battleIndex) ? "True" : "False")}]"),
                () => DailyBattleProgressUtility.SetBattleComplete(cycle.Id.ToString(), battleIndex, !DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), battleIndex)));
            toggleCompleteEntry.AlwaysRefreshLabel = true;
            // The reward text is formatted once at build time and is not refreshed.
            entrySet.AddInfoEntry(nodePath + "/0005BattleRewards", $"Rewards: {cycle.Battles[battleIndex].Rewards}");
        }

        private string GetNodeNameForCycle(DailyBattleCycleConfig cycle)
        {
            // D8 zero-pads the integer Id to eight digits, e.g. 42 becomes Cycle00000042.
            return $"Cycle{cycle.Id:D8}";
        }

        private string GetNodeLabelForCycle(DailyBattleCycleConfig cycle)
        {
            // Only the current cycle gets the "> ... <" markers, e.g. "> [42] Name <" versus "[42]
            // Name". A null current cycle marks none.
            DailyBattleCycleConfig currentCycle = DailyBattleUtility.FindCurrentCycle();
            bool isCurrentCycle = currentCycle != null && currentCycle.Id == cycle.Id;

            return $"{(isCurrentCycle ? "> " : string.Empty)}[{cycle.Id}] {cycle.Name}{(isCurrentCycle ? " <" : string.Empty)}";
        }

        private string GetNodeLabelForBattle(DailyBattleCycleConfig cycle, int battleIdx)
        {
            var battleData = cycle.Battles[battleIdx];
            DailyBattleConfig currentBattle = DailyBattleUtility.FindCurrentBattle();
            // Matched by reference, so only the exact config instance held in cycle.Battles counts
            // as current, not an equal copy.
            bool isCurrentBattle = ReferenceEquals(currentBattle, battleData);
            // The battle's day is the cycle start plus battleIdx days, e.g. index 2 of a cycle
            // starting on a Monday shows Wednesday.
            DateTime dayDate = DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate).AddDays(battleIdx);
            var dayOfWeek = dayDate.DayOfWeek;
            var isComplete = DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), battleIdx);

            // Example output for the current, completed third battle: "> [2][X] Wednesday <".
            return $"{(isCurrentBattle ? "> " : string.Empty)}[{battleIdx}][{(isComplete ? "X" : " ")}] {dayOfWeek}{(isCurrentBattle ? " <" : string.Empty)}";
        }

        private void ClearBattleOverrides()
        {
            DebugConfig.DailyBattlesCurrentTimeOffset = 0L;
        }

        /// <summary>
        /// The offset is target minus now, both in epoch seconds. For example, a target of 1700
        /// with now at 1000 stores 700. It replaces any earlier offset rather than adding to it.
        /// </summary>
        private void ForceToTargetTime(long targetTime)
        {
            DateTime now = DateTimeFactory.UtcNow();
            long epochMilliseconds = DateTimeUtils.ToEpochTimeSecondsInt64(now);
            long offset = targetTime - epochMilliseconds;
            DebugConfig.DailyBattlesCurrentTimeOffset = offset;
            // Clearing the last-win time stops the anti-cheat rule from blocking a battle that
            // lies on or before the last win.
            ResetLastBattleCompletionTime();
        }

        private void ResetLastBattleCompletionTime()
        {
            LocalDataProvider.GetLocalData().LastDailyBattleCompletionUtc = DateTime.MinValue;
        }

        private void ForceCycleJustStarted(DailyBattleCycleConfig cycle)
        {
            ForceToTargetTime(cycle.StartDate);
        }

        private void ForceBattleJustStarted(DailyBattleCycleConfig cycle, int battleIndex)
        {
            // e.g. battleIndex 3 targets start + 3*86400 seconds.
            var targetTime = DateTimeUtils.ToEpochTimeSecondsInt64(DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate).AddDays(battleIndex)); // Move forward by 1 day per battle
            ForceToTargetTime(targetTime);
            // Only this jump zeroes today's attempt count; Almost Done keeps it.
            ResetDailyBattleAttemptsForDraperTracking();
        }

        private void ForceBattleAlmostDone(DailyBattleCycleConfig cycle, int battleIndex)
        {
            // e.g. battleIndex 0 with start S targets S + 86400 - 60.
            var targetTime = DateTimeUtils.ToEpochTimeSecondsInt64(DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate).AddDays(battleIndex + 1).AddMinutes(-1));
            ForceToTargetTime(targetTime);
        }

        private void ResetDailyBattleAttemptsForDraperTracking()
        {
            LocalDataProvider.GetLocalData().NumberOfTodaysDailyBattleAttempts = 0;
        }

    }
}
