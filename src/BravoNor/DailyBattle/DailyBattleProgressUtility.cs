/*
 * Tracks which battles of each cycle are complete, as a per-cycle list of completed day indexes.
 * The DebugConfig.UseDebugDailyBattleProgress flag picks the store on every call. When it is set,
 * reads and writes use LocalData.DebugDailyBattleProgress and are persisted locally. Otherwise,
 * reads come from the local player inventory and writes only dispatch
 * SetDailyBattleCompleteSignal. Flipping the flag switches reads and writes together.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using BravoNor.Cheats;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;

namespace BravoNor.DailyBattle
{
    public class DailyBattleProgressUtility
    {
        [Inject]
        public SetDailyBattleCompleteSignal SetDailyBattleCompleteSignal { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public DebugConfig DebugConfig { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// A cycle with no entry counts as not started, so every index reports false.
        /// </summary>
        public virtual bool IsBattleComplete(string cycleId, int dayIndex)
        {
            List<int> existingProgress = FindExistingCycleProgress(cycleId);
            if (existingProgress == null)
            {
                return false; // Not started, so not complete
            }
            return existingProgress.Contains(dayIndex);
        }
        
        /// <summary>
        /// In server mode, the signal carries only the cycle and index. Passing completed = false
        /// still dispatches the same request, after a warning is logged.
        /// </summary>
        public virtual void SetBattleComplete(string cycleId, int dayIndex, bool completed)
        {
            if (DebugConfig.UseDebugDailyBattleProgress)
            {
                SetBattleCompleteInDebugData(cycleId, dayIndex, completed);
            }
            else
            {
                if (!completed)
                {
                    ChannelLogger.LogWarning("GAME", "Attempting to clear completion status for a daily battle. The server will reject this!");
                }
                
                SetDailyBattleCompleteSignal.Dispatch(new SetDailyBattleCompleteParams
                {
                    CycleId = cycleId,
                    BattleIndex = dayIndex
                });
            }
        }

        /// <summary>
        /// Counts list entries. In debug mode, the add path keeps indexes unique, so the count
        /// equals the number of distinct completed days.
        /// </summary>
        public virtual int GetCompletedBattleCountInCycle(string cycleId)
        {
            List<int> existingProgress = FindExistingCycleProgress(cycleId);
            if (existingProgress == null)
            {
                return 0;
            }

            return existingProgress.Count;
        }


        private void SetBattleCompleteInDebugData(string cycleId, int dayIndex, bool completed)
        {
            List<int> cycleProgress = GetOrCreateDebugCycleProgress(cycleId);
            if (!completed)
            {
                // RemoveAll drops every copy of the index. Clearing a cycle with no progress still
                // creates an empty list through GetOrCreateDebugCycleProgress, which reports not
                // complete.
                cycleProgress.RemoveAll(arg => arg == dayIndex);
            }
            else if (!cycleProgress.Contains(dayIndex))
            {
                cycleProgress.Add(dayIndex);
            }

            if (completed)
            {
                // Completing a battle zeroes today's attempt counter; clearing one leaves it
                // unchanged.
                ResetTodaysDailyBattleAttemptCountForTracking();
            }
            
            // Persist runs for both completed and cleared changes.
            LocalDataProvider.PersistLocalData();
        }
        
        private void ResetTodaysDailyBattleAttemptCountForTracking()
        {
            LocalDataProvider.GetLocalData().NumberOfTodaysDailyBattleAttempts = 0;
        }

        private List<int> FindExistingCycleProgress(string cycleId)
        {
            return DebugConfig.UseDebugDailyBattleProgress ? FindCycleProgressInDictionary(cycleId, LocalDataProvider.GetLocalData().DebugDailyBattleProgress) : FindCycleProgressInDictionary(cycleId, PlayerInventoryHolder.GetLocalPlayerInventory().DailyBattleProgress);
        }

        private static List<int> FindCycleProgressInDictionary(string cycleId, Dictionary<string, List<int>> progressDict)
        {
            // Returns null, not an empty list, for a missing cycle; the callers above treat null
            // as not started.
            return progressDict.ContainsKey(cycleId) ? progressDict[cycleId] : null;
        }

        private List<int> GetOrCreateDebugCycleProgress(string cycleId)
        {
            var localData = LocalDataProvider.GetLocalData();
            if (!localData.DebugDailyBattleProgress.ContainsKey(cycleId))
            {
                // The new list is stored in the dictionary before being returned, so callers
                // mutate the stored list directly.
                localData.DebugDailyBattleProgress[cycleId] = new List<int>();
            }

            return localData.DebugDailyBattleProgress[cycleId];
        }
        
        [NotNull]
        public virtual List<string> GetSortedCumulativeRewardsDayKeys(Dictionary<string,DailyBattleRewards> cumulativeRewards)
        {
            List<string> sortedKeys = new List<string>();
            foreach (var kvp in cumulativeRewards)
            {
                sortedKeys.Add(kvp.Key);
            }

            if (sortedKeys.Count == 0)
            {
                return sortedKeys;
            }
            
            // Keys are ordered as strings with the default comparer, so "10" sorts before "2".
            // Empty input returns an empty list, never null.
            sortedKeys.Sort();
            return sortedKeys;
        }
    }
}
