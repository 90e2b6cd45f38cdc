/*
 * Stores a PlayerInventory under the file name "PlayerInventoryDelta"; reading and writing come
 * from AbstractIdentityBasedPersister.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventoryDeltaPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventoryDelta";
        }
    }
}
