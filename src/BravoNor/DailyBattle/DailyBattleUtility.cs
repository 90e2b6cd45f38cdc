using System;
using BravoNor.Cheats;
using JetBrains.Annotations;
using BravoNor.Engine.Utilities;
using BravoNor.Multiplayer.Networking;
using BravoNor.LocalDataStore;
using DateTime = System.DateTime;

namespace BravoNor.DailyBattle
{
    /// <summary>
    /// Works out the current cycle and day from the UTC clock plus a debug offset, and supplies the
    /// start and end times shown on the screen.
    /// </summary>
    public class DailyBattleUtility
    {
        #region injections

        [Inject]
        public DailyBattleConfigDataService DailyBattleConfigDataService { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public DailyBattleRetryTimer DailyBattleRetryTimer { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the cycle that we are currently in (or null otherwise)
        /// </summary>
        [CanBeNull]
        public virtual DailyBattleCycleConfig FindCurrentCycle()
        {
            DailyBattleSystemConfig systemConfig = DailyBattleConfigDataService.GetDailyBattleSystemConfig();
            long adjustedNowSeconds = GetAdjustedNowSeconds();
            return FindCycleForTime(systemConfig, adjustedNowSeconds);
        }

        /// <summary>
        /// Returns the cycle that we are currently in (or null otherwise)
        /// </summary>
        [CanBeNull]
        public virtual DailyBattleCycleConfig FindCurrentCycleAndBattleIndex(out int battleIndex)
        {
            long adjustedNowSeconds = GetAdjustedNowSeconds();
            return FindCycleAndBattleIndexForTime(out battleIndex, adjustedNowSeconds);
        }

        /// <summary>
        /// Returns the cycle and battleIndex for a given time in Epoch seconds
        /// </summary>
        [CanBeNull]
        private DailyBattleCycleConfig FindCycleAndBattleIndexForTime(out int battleIndex, long time)
        {
            DailyBattleSystemConfig systemConfig = DailyBattleConfigDataService.GetDailyBattleSystemConfig();
            DailyBattleCycleConfig cycle = FindCycleForTime(systemConfig, time);
            if (cycle == null)
            {
                battleIndex = -1;
                return null;
            }

            // Each day is a calendar-day step from the cycle start, so days track AddDays rather
            // than a fixed 86400 seconds.
            long battleStartTime = cycle.StartDate;
            for (int i = 0; i < cycle.Battles.Count; i++)
            {
                // Compute the epoch time of the next battle in the cycle
                long nextStartTime = DateTimeUtils.ToEpochTimeSecondsInt64(
                    DateTimeUtils.UnixTimestampInSecondsToDateTime(battleStartTime).AddDays(1));

                // If time < nextStartTime, then we are in battle "i"
                bool isCurrentInTime = time < nextStartTime;
                if (isCurrentInTime)
                {
                    battleIndex = i;
                    return cycle;
                }
                
                // Advance the startTime
                battleStartTime = nextStartTime;
            }

            // Something went wrong, time doesn't line up with search criteria
            battleIndex = -1;
            // Reached only if time falls past the last day, which FindCycleForTime already
            // excludes.
            return null;
        }

        [CanBeNull]
        public DailyBattleConfig FindCurrentBattle()
        {
            int battleIndex;
            DailyBattleCycleConfig cycle = FindCurrentCycleAndBattleIndex(out battleIndex);
            if (cycle != null)
            {
                // A non-null cycle always comes with an index inside Battles.
                return cycle.Battles[battleIndex];
            }

            return null;
        }

        [CanBeNull]
        public virtual DailyBattleCycleConfig FindCycleConfig(string cycleId)
        {
            DailyBattleSystemConfig systemConfig = DailyBattleConfigDataService.GetDailyBattleSystemConfig();
            return systemConfig.Cycles.ContainsKey(cycleId) ? systemConfig.Cycles[cycleId] : null;
        }

        [CanBeNull]
        public virtual DailyBattleConfig FindBattleConfig(string cycleId, int battleIndex)
        {
            // Negative indexes, including the -1 returned when no cycle is found, yield null
            // instead of throwing.
            if (battleIndex < 0)
            {
                return null;
            }
            var cycle = FindCycleConfig(cycleId);
            if (cycle != null)
            {
                if (cycle.Battles.Count > battleIndex)
                {
                    return cycle.Battles[battleIndex];
                }
            }
            return null;
        }

        public DateTime GetBattleStartTime(DailyBattleCycleConfig cycle, int battleIndex)
        {
            DateTime cycleStartTime =
                DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate);
            DateTime battleStartTime = cycleStartTime.AddDays(battleIndex);
            // The debug offset is added to "now" when finding the day, so it is subtracted here to
            // show displayed times on the real clock.
            return battleStartTime - TimeSpan.FromSeconds(DebugConfig.DailyBattlesCurrentTimeOffset);
        }

        public DateTime GetBattleEndTime(DailyBattleCycleConfig cycle, int battleIndex)
        {
            DateTime cycleStartTime =
                DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate);
            DateTime battleEndTime = cycleStartTime.AddDays(battleIndex + 1);
            return battleEndTime - TimeSpan.FromSeconds(DebugConfig.DailyBattlesCurrentTimeOffset);
        }

        public DateTime GetRetryAfterLossEndTime()
        {
            return DailyBattleRetryTimer.EligibleRetryTime;
        }

        public DateTime GetCycleEndTime(DailyBattleCycleConfig cycle)
        {
            return GetCycleBaseEndTime(cycle) - TimeSpan.FromSeconds(DebugConfig.DailyBattlesCurrentTimeOffset);
        }
        /// <summary>
        /// End time without the debug offset; used for comparisons against time values that already
        /// include it.
        /// </summary>
        private DateTime GetCycleBaseEndTime(DailyBattleCycleConfig cycle)
        {
            DateTime cycleStartTime =
                DateTimeUtils.UnixTimestampInSecondsToDateTime(cycle.StartDate);
            return cycleStartTime.AddDays(cycle.Battles.Count);
        }

        /// <summary>
        /// Returns true if its valid for the client to show its current battle
        /// </summary>
        public bool IsCurrentTimeValidForBattle()
        {
            // Compares the real clock with no debug offset, against the stored completion time.
            var playerData = LocalDataProvider.GetLocalData();
            DateTime utcTimeLastCompletedBattle = playerData.LastDailyBattleCompletionUtc;
            DateTime utcTimeNow = DateTimeFactory.UtcNow();

            // invalid if "now" is a time before when the most recent battle was completed (set client clock backwards)
            if (utcTimeNow < utcTimeLastCompletedBattle)
            {
                return false;
            }

            // invalid if "now" is in the same battle day as when the last battle was completed (UTC increments by more than a day)
            if (AreUtcDateTimesSameBattleDay(utcTimeLastCompletedBattle, utcTimeNow))
            {
                return false;
            }

            // otherwise, we're good to go!
            return true;
        }

        /// <summary>
        /// Returns true if the two UTC DateTimes are in the same battle day.  Uses cycle battle information
        /// to figure out what battle day we are in.
        /// </summary>
        /// <param name="utcFirst">First UTC DateTime.</param>
        /// <param name="utcSecond">Second UTC DateTime.</param>
        private bool AreUtcDateTimesSameBattleDay(DateTime utcFirst, DateTime utcSecond)
        {
            // check to see if each date time is in a valid cycle
            int firstBattleIndex, secondBattleIndex;
            DailyBattleCycleConfig firstCycle =
                FindCycleAndBattleIndexForTime(out firstBattleIndex, DateTimeUtils.ToEpochTimeSecondsInt64(utcFirst));
            // Times outside any cycle are never treated as the same day, so a completion before
            // the first cycle doesn't block play.
            if (firstCycle == null)
            {
                // first date time isn't in a valid cycle, return false since we can't correlate it
                return false;
            }
            DailyBattleCycleConfig secondCycle =
                FindCycleAndBattleIndexForTime(out secondBattleIndex, DateTimeUtils.ToEpochTimeSecondsInt64(utcSecond));
            if (secondCycle == null)
            {
                // second date time isn't in a valid cycle, return false since we can't correlate it
                return false;
            }

            // 2 UTC date times are in the same battle day if they are in the same cycle with the same battle index
            return firstCycle.Id == secondCycle.Id && firstBattleIndex == secondBattleIndex;
        }

        #endregion


        /// <summary>
        /// Returns the first cycle whose start is at or before time and whose end is after it; the
        /// validator keeps cycles from overlapping, so at most one should match.
        /// </summary>
        private DailyBattleCycleConfig FindCycleForTime(DailyBattleSystemConfig systemConfig, long time)
        {
            foreach (DailyBattleCycleConfig cycle in systemConfig.Cycles.Values)
            {
                // Make sure the cycle has started
                long cycleStartTime = cycle.StartDate;
                
                // Make sure the end of the last battle has passed, comparing to epoch time int64
                long cycleBaseEndTime = DateTimeUtils.ToEpochTimeSecondsInt64(GetCycleBaseEndTime(cycle));

                // If in the range, we are in this cycle, otherwise none
                bool inCycleTimeRange = (time >= cycleStartTime) && (time < cycleBaseEndTime);
                if (inCycleTimeRange)
                {
                    return cycle;
                }
            }

            // We've searched among all cycles and didn't find one open
            return null;
        }

        private long GetAdjustedNowSeconds()
        {
            DateTime nowUtc = DateTimeFactory.UtcNow();
            // The debug offset moves "now" forward in seconds so other days can be tested.
            return DateTimeUtils.ToEpochTimeSecondsInt64(nowUtc) + DebugConfig.DailyBattlesCurrentTimeOffset;
        }
    }
}
