/*
 * Records a completed daily battle. The battle index is added to the cycle's progress list in both
 * the in-memory player inventory and its delta inventory, and each inventory is written through
 * its own persister. The local data is then stamped with a completion time kept inside the
 * battle's window, today's attempt count is reset to zero, and the local data is persisted.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Multiplayer.Networking;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;

namespace BravoNor.DailyBattle
{
    /// <summary>
    /// Payload of SetDailyBattleCompleteSignal: the cycle to update and the battle index inside it.
    /// </summary>
    public class SetDailyBattleCompleteParams
    {
        public string CycleId;
        public int BattleIndex;
    }

    public class SetDailyBattleCompleteSignal : Signal<SetDailyBattleCompleteParams> { }

    public class SetDailyBattleCompleteCommand : Command
    {
        [Inject]
        public SetDailyBattleCompleteParams SetDailyBattleCompleteParams { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }
        
        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }
        
        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public DateTimeFactory DateTimeFactory { private get; set; }

        [Inject]
        public DailyBattleUtility DailyBattleUtility { private get; set; }

        public override void Execute()
        {
            var memoryPlayerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            var deltaMemoryPlayerInventory = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();

            // Both inventories go through the same steps; an inventory that already holds the
            // index is not written again.
            CompleteBattleInInventory(memoryPlayerInventory, LocalPlayerInventoryPersister);
            CompleteBattleInInventory(deltaMemoryPlayerInventory, LocalPlayerInventoryDeltaPersister);
            // Local data is updated on every run, even when both inventories already held the
            // index.
            UpdateLocalData();
        }

        private void CompleteBattleInInventory(Engine.Data.PlayerInventory playerInventory, Utilities.Persister<Engine.Data.PlayerInventory> persister)
        {
            // A missing cycle id gets an empty list stored in the inventory, so the Add below
            // changes the inventory's own list.
            List<int> cycleProgress = GetOrCreateCycleProgress(playerInventory, SetDailyBattleCompleteParams.CycleId);

            if (!cycleProgress.Contains(SetDailyBattleCompleteParams.BattleIndex))
            {
                cycleProgress.Add(SetDailyBattleCompleteParams.BattleIndex);
                persister.Write(playerInventory);
            }
        }

        private List<int> GetOrCreateCycleProgress(Engine.Data.PlayerInventory inventory, string cycleId)
        {
            if (!inventory.DailyBattleProgress.ContainsKey(cycleId))
            {
                inventory.DailyBattleProgress[cycleId] = new List<int>();
            }

            List<int> cycleProgress = inventory.DailyBattleProgress[cycleId];

            return cycleProgress;
        }

        private void UpdateLocalData()
        {
            DateTime completionTime = GetCompletionDateTime();
            // Stores the clamped time and resets the attempt counter before persisting once.
            LocalDataProvider.GetLocalData().LastDailyBattleCompletionUtc = completionTime;
            LocalDataProvider.GetLocalData().NumberOfTodaysDailyBattleAttempts = 0;
            LocalDataProvider.PersistLocalData();
        }

        private DateTime GetCompletionDateTime()
        {
            var currentTimeUtc = DateTimeFactory.UtcNow();
            var cycleConfig = DailyBattleUtility.FindCycleConfig(SetDailyBattleCompleteParams.CycleId);
            var battleStartTimeUtc = DailyBattleUtility.GetBattleStartTime(cycleConfig, SetDailyBattleCompleteParams.BattleIndex);
            var battleEndTimeUtc = DailyBattleUtility.GetBattleEndTime(cycleConfig, SetDailyBattleCompleteParams.BattleIndex);

            // Shrinks the window by one minute at each end before the current time is clamped into
            // it, so the stored time lies at least a minute inside the battle's window. Example:
            // for a battle running 00:00 to 24:00, a completion at 24:05 stores 23:59, while a
            // completion at 12:00 stores 12:00.
            battleStartTimeUtc = battleStartTimeUtc.AddMinutes(1);
            battleEndTimeUtc = battleEndTimeUtc.AddMinutes(-1);

            return DateTimeUtils.Clamp(currentTimeUtc, battleStartTimeUtc, battleEndTimeUtc);
        }
    }
}
