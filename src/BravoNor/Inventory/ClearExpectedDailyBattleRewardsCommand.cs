using BravoNor.Engine.Utilities;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class ClearExpectedDailyBattleRewardsCommand : Command
    {
        public ClearExpectedDailyBattleRewardsCommand()
        {

        }

        [Inject]
        public SyncStatus SyncStatus
        {
            private get; 
            set;
        }

        [Inject]
        public LocalDataProvider LocalDataProvider
        {
            private get;
            set;
        }

        public override void Execute()
        {
            // Any status other than Succeeded leaves the flag set, so the reward is still expected
            // after a failed or partial sync.
            if (this.SyncStatus != SyncStatus.Succeeded)
            {
                // Only clear daily PvP rewards on successful server sync
                return;
            }

            var localData = LocalDataProvider.GetLocalData();
            if (localData.AwaitingDailyBattleBoosterReward)
            {
                localData.AwaitingDailyBattleBoosterReward = false;
                LocalDataProvider.PersistLocalData();
            }
        }
    }
}
