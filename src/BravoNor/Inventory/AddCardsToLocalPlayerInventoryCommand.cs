/*
 * Applies a dictionary of card ids to signed counts to the local player inventory, and also to the
 * delta inventory when UpdateInventoryDelta is true. Positive counts add cards and record them
 * with NewCardDataProvider; negative counts remove cards and decrement those records. A removal is
 * skipped entirely when the inventory holds fewer copies than requested. Afterwards the
 * LastReceivedNewCards time is stamped and persisted, both inventories are written, and
 * PlayerInventoryModifiedSignal is dispatched.
 */
using BravoNor.Application;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.LocalDataStore;
using BravoNor.Utilities;
using System.Collections.Generic;

namespace BravoNor.Inventory
{
    public class AddCardsToLocalPlayerInventoryCommand : HeroesCommand
    {
        public AddCardsToLocalPlayerInventoryCommand() : base() { }

        [Inject]
        public Dictionary<int, int> CardsToAdd { private get; set; }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryPersister LocalPlayerInventoryPersister { private get; set; }

        [Inject]
        public PlayerInventoryDeltaHolder PlayerInventoryDeltaHolder { private get; set; }

        [Inject]
        public LocalPlayerInventoryDeltaPersister LocalPlayerInventoryDeltaPersister { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        [Inject]
        public LocalDataProvider LocalDataProvider { private get; set; }

        [Inject]
        public PlayerInventoryModifiedSignal PlayerInventoryModifiedSignal { private get; set; }

        [Inject]
        public NewCardDataProvider NewCardDataProvider { private get; set; }

        /// <summary>
        /// True here; the subclass that returns false leaves the delta inventory unchanged and
        /// unwritten.
        /// </summary>
        protected virtual bool UpdateInventoryDelta { get { return true; } }

        public override void Execute()
        {
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            PlayerInventory inventoryDelta = PlayerInventoryDeltaHolder.GetLocalPlayerInventory();
            
            foreach (var card in CardsToAdd.Keys)
            {
                var count = CardsToAdd[card];
                // Asking for -2 when only one copy is held logs the case and skips the card,
                // leaving both inventories and the new-card records unchanged.
                if (count < 0 && !PlayerInventoryUtility.HasAtLeastOfCard(card, -count, inventory.Cards))
                {
                    ChannelLogger.LogDebug("INV", string.Format("Not enough of card {0} in local inventory to remove", card));
                    continue;
                }
                ChannelLogger.LogDebug("INV", string.Format("{0} card {1} in local inventory", count < 0 ? "Removing" : "Adding", card));
                // Read before the change so the record knows whether this is the first copy: 0
                // before adding 3 gives AddNewCardRecord(card, true, 3).
                int beforeAddingToInventoryCount = PlayerInventoryUtility.GetCardInventoryCount(card, inventory.Cards);
                PlayerInventoryUtility.AddCardToInventory(card, inventory.Cards, count);
                if (UpdateInventoryDelta)
                {
                    PlayerInventoryUtility.AddCardToInventory(card, inventoryDelta.Cards, count);
                }
                // A count of zero still reaches AddCardToInventory but changes no new-card record.
                if (count > 0)
                {
                    NewCardDataProvider.AddNewCardRecord(card, beforeAddingToInventoryCount == 0, count);
                }
                else if (count < 0)
                {
                    NewCardDataProvider.DecrementNewCardRecord(card, -count);
                }
            }
            // Stamped even when every entry was skipped or the dictionary was empty.
            LocalData localData = LocalDataProvider.GetLocalData();
            localData.LastReceivedNewCards = System.DateTime.UtcNow;
            LocalDataProvider.PersistLocalData();

            LocalPlayerInventoryPersister.Write(inventory);
            if (UpdateInventoryDelta)
            {
                LocalPlayerInventoryDeltaPersister.Write(inventoryDelta);
            }
            // Dispatched only after both writes, so listeners read persisted inventories.
            PlayerInventoryModifiedSignal.Dispatch();
        }
    }
}
