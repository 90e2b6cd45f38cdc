/*
 * Holds the local player inventory with a presence check, set and clear calls, and a dirty flag
 * that is read by IsDirty and written by MarkDirty.
 */
using BravoNor.Engine.Data;
using BravoNor.Engine;
using BravoNor.Core.Utilities;

using Deck = BravoNor.Engine.Components.Deck;

namespace BravoNor.Inventory
{
    public interface PlayerInventoryHolder
    {
        bool HasLocalPlayerInventory();
        BravoNor.Engine.Data.PlayerInventory GetLocalPlayerInventory();
        void SetLocalPlayerInventory(BravoNor.Engine.Data.PlayerInventory inventory);
        void ClearLocalPlayerInventory();

        bool IsDirty();
        void MarkDirty(bool dirty);
    }
}
