/*
 * Holds a delta inventory in the base holder's storage, adding disk persistence on clear and a
 * check for whether any change is waiting to be sent. SyncPlayerInventoryCommand reads the delta,
 * stages it in the sync file, and then clears it, which also writes the empty delta to disk.
 */
using BravoNor.Engine.Data;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class PlayerInventoryDeltaHolderImpl : PlayerInventoryHolderImpl, PlayerInventoryDeltaHolder
    {
        [Inject]
        public LocalPlayerInventoryDeltaPersister DeltaPersister { private get; set; }

        public override void ClearLocalPlayerInventory()
        {
            base.ClearLocalPlayerInventory();
            // Writes the new empty inventory so that the persisted delta matches memory after a
            // clear.
            DeltaPersister.Write(GetLocalPlayerInventory());
        }

        public virtual bool NeedsSync()
        {
            if (!HasLocalPlayerInventory())
            {
                return false;
            }

            PlayerInventory playerInventory = GetLocalPlayerInventory();
            // Any non-empty collection or non-zero counter counts as pending; only an entirely
            // empty delta needs no sync.
            return playerInventory.Cards.Count > 0 ||
                   playerInventory.Heroes.Count > 0 ||
                   playerInventory.Currencies.Count > 0 ||
                   playerInventory.SilverAcquired != 0 ||
                   playerInventory.SilverSpent != 0 ||
                   playerInventory.EventPoints != 0 ||
                   playerInventory.Events.Count > 0 ||
                   playerInventory.DailyBattleProgress.Count > 0;
        }
    }
}
