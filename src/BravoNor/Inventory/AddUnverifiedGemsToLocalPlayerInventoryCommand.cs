/*
 * Adds the injected gem count to the local inventory's GemsEarned and writes the inventory back
 * through LocalPlayerInventoryPersister, logging the amount on the "INV" channel first. This
 * command makes no server call.
 */
using BravoNor.Engine;
using BravoNor.LocalDataStore;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class AddUnverifiedGemsToLocalPlayerInventoryCommand : Command
    {
        public AddUnverifiedGemsToLocalPlayerInventoryCommand()
        {

        }

        [Inject]
        public int GemCount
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
            this.ChannelLogger.LogDebug("INV", string.Format("Adding {0} to local gem count", this.GemCount));

            var playerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
            // There is no range check, so a negative GemCount lowers the total.
            playerInventory.GemsEarned += this.GemCount;
            this.LocalPlayerInventoryPersister.Write(playerInventory);
        }
    }
}
