/*
 * Adds each hero id in HeroesToAdd to the heroes of both the local inventory and the delta
 * inventory, using the same utility for each. Both inventories are then written, even when the
 * list is empty. Finally the store cache is invalidated through a signal, but only once
 * StoreTutorialModel reports that the store tutorial no longer needs to be shown. The work runs in
 * OnExecute, inherited from TimedCommand.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.Store;
using BravoNor.Utilities;
using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Inventory
{
    public class AddHeroesToLocalPlayerInventoryCommand : TimedCommand
    {
        public AddHeroesToLocalPlayerInventoryCommand() : base() { }

        [Inject]
        public List<string> HeroesToAdd { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        [Inject]
        public ForceStoreCacheInvalidationSignal ForceStoreCacheInvalidationSignal { private get; set; }

        [Inject]
        public StoreTutorialModel StoreTutorialModel { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        protected override void OnExecute()
        {
            PlayerInventory inventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
            PlayerInventory inventoryDelta = this.PlayerInventoryDeltaHolder.GetLocalPlayerInventory();

            // Each hero goes to both inventories in the same pass, so the delta inventory gains
            // exactly the heroes the local one does.
            for (var i=0;i<this.HeroesToAdd.Count;i++)
            {
                string hero = this.HeroesToAdd[i];
                ChannelLogger.LogDebug("INV", string.Format("Adding hero {0} to local inventory", hero));
                PlayerInventoryUtility.AddHeroToInventory(hero, inventory.Heroes);
                PlayerInventoryUtility.AddHeroToInventory(hero, inventoryDelta.Heroes);
            }

            // Written before the cache invalidation is dispatched, so any reload triggered by it
            // reads the new heroes.
            LocalPlayerInventoryPersister.Write(inventory);
            LocalPlayerInventoryDeltaPersister.Write(inventoryDelta);

            //Force cache invalidation if not in store tutorial
            if (!StoreTutorialModel.NeedsToSeeStoreTutorial()) {
                ForceStoreCacheInvalidationSignal.Dispatch();
            }
        }
    }
}
