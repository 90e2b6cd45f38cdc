/*
 * Writes the local player's inventory to disk only when one exists and is marked dirty, then
 * clears the flag. Repeat runs do nothing until MarkDirty(true) is called again.
 */
using BravoNor.Application;
using BravoNor.Engine.Data;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class SaveLocalPlayerInventoryCommand : HeroesCommand
    {
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister PlayerInventoryPersister { private get; set; }

        public override void Execute()
        {
            // Checking Has first keeps GetLocalPlayerInventory from throwing when no inventory is
            // set.
            if (!PlayerInventoryHolder.HasLocalPlayerInventory() || !PlayerInventoryHolder.IsDirty())
            {
                return;
            }

            PlayerInventory playerInventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            PlayerInventoryPersister.Write(playerInventory);
            PlayerInventoryHolder.MarkDirty(false);
        }
    }
}
