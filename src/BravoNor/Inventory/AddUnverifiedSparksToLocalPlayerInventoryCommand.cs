/*
 * Adds the injected spark count to the local inventory's Sparks and writes the inventory back
 * through LocalPlayerInventoryPersister, logging the amount on the "INV" channel first. This
 * command makes no server call.
 */
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class AddUnverifiedSparksToLocalPlayerInventoryCommand : Command
    {
        public AddUnverifiedSparksToLocalPlayerInventoryCommand()
        {

        }

        [Inject]
        public int SparkCount
        {
            private get;
            set;
        }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            private get;
            set;
        }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister
        {
            private get;
            set;
        }

        [Inject]
        public ChannelLogger ChannelLogger
        {
            private get;
            set;
        }

        public override void Execute()
        {
            this.ChannelLogger.LogDebug("INV", string.Format("Adding {0} to local spark count", this.SparkCount));

            var playerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
            // There is no range check, so a negative SparkCount lowers the total.
            playerInventory.Sparks += this.SparkCount;
            this.LocalPlayerInventoryPersister.Write(playerInventory);
        }
    }
}
