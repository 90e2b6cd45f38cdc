/*
 * Keeps one in-memory PlayerInventory for the local player, together with a dirty flag that
 * callers set and clear themselves. Get throws when nothing has been set, so callers check
 * HasLocalPlayerInventory first, as SaveLocalPlayerInventoryCommand does. Clear replaces the
 * inventory with an empty one rather than null, so Has stays true afterwards. The virtual members
 * let PlayerInventoryDeltaHolderImpl reuse this storage for the delta inventory.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class PlayerInventoryHolderImpl : PlayerInventoryHolder
    {
        /// <summary>
        /// Null until SetLocalPlayerInventory or ClearLocalPlayerInventory runs. Holds either the
        /// full inventory or a delta, depending on which subclass owns it.
        /// </summary>
        private PlayerInventory LocalPlayerInventoryOrDelta;
        /// <summary>
        /// Neither Set nor Clear touches this flag; only MarkDirty changes it.
        /// </summary>
        private bool IsMarkedDirty;
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public virtual bool HasLocalPlayerInventory()
        {
            ChannelLogger.LogVerbose("INV", "[PlayerInventoryHolder] HasLocalPlayerInventory");
            return LocalPlayerInventoryOrDelta != null;
        }

        public virtual PlayerInventory GetLocalPlayerInventory()
        {
            ChannelLogger.LogVerbose("INV", "[PlayerInventoryHolder] GetLocalPlayerInventory");
            if (!HasLocalPlayerInventory())
            {
                // Throws a plain exception with no message when no inventory has been set.
                throw new System.Exception();
            }
            return LocalPlayerInventoryOrDelta;
        }

        /// <summary>
        /// Reads the inventory field directly, so an inventory must already be set.
        /// </summary>
        public void DumpInventoryToDebugLog()
        {
            ChannelLogger.LogDebug("INV", "Heroes in inventory:");
            DumpItemsToLog(LocalPlayerInventoryOrDelta.Heroes);

            ChannelLogger.LogDebug("INV", "Cards in inventory:");
            DumpItemsToLog(LocalPlayerInventoryOrDelta.Cards);
        }

        private void DumpItemsToLog<T>(System.Collections.Generic.Dictionary<T, int> itemToCountDict)
        {
            // Sums the counts across all keys. Example: cards 10→2 and 11→3 log a total of 5.
            int total = 0;
            foreach (System.Collections.Generic.KeyValuePair<T, int> pair in itemToCountDict)
            {
                ChannelLogger.LogDebug("INV", "  " + pair.Key + " : " + pair.Value);
                total += pair.Value;
            }

            ChannelLogger.LogDebug("INV", " Total count: " + total);
        }

        public virtual void SetLocalPlayerInventory(PlayerInventory inventory)
        {
            ChannelLogger.LogVerbose("INV", "[PlayerInventoryHolder] SetLocalPlayerInventory");
            LocalPlayerInventoryOrDelta = inventory;
        }

        public virtual void ClearLocalPlayerInventory()
        {
            ChannelLogger.LogVerbose("INV", "[PlayerInventoryHolder] ClearLocalPlayerInventory");
            // Uses a new empty inventory rather than null, so HasLocalPlayerInventory still
            // returns true after clearing.
            LocalPlayerInventoryOrDelta = new PlayerInventory();
        }

        public bool IsDirty()
        {
            return IsMarkedDirty;
        }

        public void MarkDirty(bool dirty)
        {
            ChannelLogger.LogVerbose("INV", "[PlayerInventoryHolder] MarkDirty");
            IsMarkedDirty = dirty;
        }
    }
}
