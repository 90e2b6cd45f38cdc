/*
 * Replaces the local inventory with a new, empty PlayerInventory, discarding whatever the holder
 * had before.
 */
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class InitializeFakePlayerInventoryCommand : Command
    {
        public InitializeFakePlayerInventoryCommand() { }

        [Inject]
        public PlayerInventoryHolder InventoryHolder
        {
            private get;
            set;
        }

        public override void Execute()
        {
            this.InventoryHolder.SetLocalPlayerInventory(new Engine.Data.PlayerInventory());
        }
    }
}
