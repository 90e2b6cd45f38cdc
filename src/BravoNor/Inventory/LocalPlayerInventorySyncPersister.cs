/*
 * Stores the batch currently being synced under "PlayerInventorySyncInProgress"; reading and
 * writing come from AbstractIdentityBasedPersister.
 */
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Inventory
{
    public class LocalPlayerInventorySyncPersister : AbstractIdentityBasedPersister<PlayerInventory>
    {
        protected override string GetFileName()
        {
            return "PlayerInventorySyncInProgress";
        }
    }
}
