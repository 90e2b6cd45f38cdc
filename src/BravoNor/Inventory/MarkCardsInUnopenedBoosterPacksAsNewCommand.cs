/*
 * Declares a signal carrying a list of unopened booster packs and the command that records their
 * cards as new. Execute tallies the packs into card id to copy count, compares each tally with the
 * local inventory count, records the copies that came from packs through NewCardDataProvider, and
 * persists once at the end. The arithmetic treats the inventory count as already including the
 * pack cards.
 */
using System;
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Engine.Utilities;
using BravoNor.Purchasing;
using strange.extensions.command.impl;

namespace BravoNor.Inventory
{
    public class MarkCardsInUnopenedBoosterPacksAsNewSignal : strange.extensions.signal.impl.Signal<IList<UnopenedBoosterPack>> { }
    
    public class MarkCardsInUnopenedBoosterPacksAsNewCommand : Command
    {
        [Inject]
        public IList<UnopenedBoosterPack> Packs { private get; set; }
        
        [Inject]
        public NewCardDataProvider NewCardDataProvider { private get; set; }
        
        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }
        
        public override void Execute()
        {    
            Dictionary<int, int> unopenedCards = UnopenedPacksService.ConvertUnopenedPacksToCardDictionary(Packs);
            PlayerInventory inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
            
            foreach (var kvp in unopenedCards)
            {
                int cardId = kvp.Key;
                int copiesInPacks = kvp.Value;
                
                int inventoryCount = PlayerInventoryUtility.GetCardInventoryCount(cardId, inventory.Cards);
                // Clamped at 0 so a pack count above the inventory count cannot give negative
                // prior ownership.
                int ownedCopiesBeforePackOpening = Math.Max(0, inventoryCount - copiesInPacks);
                // Example: inventory 3, packs 2 gives before 1, gained 2, not brand new; inventory
                // 1, packs 2 gives before 0, gained 1, brand new.
                int copiesGainedFromPacks = inventoryCount - ownedCopiesBeforePackOpening;
                
                if (copiesGainedFromPacks > 0)
                {
                    bool isBrandNew = ownedCopiesBeforePackOpening == 0;
                    NewCardDataProvider.AddNewCardRecord(cardId, isBrandNew, copiesGainedFromPacks);
                }
            }
            
            // One save after all records are added, not one per card.
            NewCardDataProvider.PersistChanges();
        }
    }
}
