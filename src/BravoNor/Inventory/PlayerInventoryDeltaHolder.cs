/*
 * Inventory holder that also reports whether it needs syncing.
 */
namespace BravoNor.Inventory
{
    public interface PlayerInventoryDeltaHolder
         : PlayerInventoryHolder
    {
        bool NeedsSync();
    }
}
