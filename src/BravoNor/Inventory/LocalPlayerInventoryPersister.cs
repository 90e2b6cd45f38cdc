/*
 * Stores a PlayerInventory under the file name "PlayerInventory"; reading and writing come from
 * AbstractIdentityBasedPersister.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventoryPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventory";
        }
    }
}
