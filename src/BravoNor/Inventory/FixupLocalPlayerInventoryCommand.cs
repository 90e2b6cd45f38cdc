/*
 * Repairs the local inventory in three steps. First, Silver-set cards with counts below zero or
 * above four are corrected through a single AddCardsToLocalPlayerInventorySignal dispatch. Next,
 * every owned hero is sent through AddUnownedInitialCardsForHeroSignal. Finally, decks are checked
 * through FixupDecksSignal. Corrections are collected first and dispatched after the loop, so the
 * Cards dictionary is not changed while it is being enumerated.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Data;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class FixupLocalPlayerInventoryCommand : TimedCommand
    {
        public FixupLocalPlayerInventoryCommand() { }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            private get;
            set;
        }

        [Inject]
        public CardDataProvider CardDataProvider
        {
            private get;
            set;
        }

        [Inject]
        public AddCardsToLocalPlayerInventorySignal AddCardsToLocalPlayerInventorySignal
        {
            private get;
            set;
        }

        [Inject]
        public AddUnownedInitialCardsForHeroSignal AddUnownedInitialCardsForHeroSignal
        {
            private get;
            set;
        }

        [Inject]
        public FixupDecksSignal FixupDecksSignal
        {
            private get;
            set;
        }

        protected override void OnExecute()
        {
            var cardsToAdd = new Dictionary<int, int>();

            PlayerInventory playerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
            foreach(var entry in playerInventory.Cards)
            {
                int cardId = entry.Key;
                int quantity = entry.Value;

                // Example: a count of -2 gets +2 and ends at 0; a count of 7 gets -3 and ends at
                // 4. Cards outside the Silver set keep whatever count they have.
                if(quantity < 0)
                {
                    if (IsSilverCard(cardId))
                    {
                        cardsToAdd.Add(cardId, -quantity);
                    }
                }
                else if(quantity > 4 && IsSilverCard(cardId))
                {
                    cardsToAdd.Add(cardId, -(quantity - 4));
                }
                
            }

            if (cardsToAdd.Count > 0)
            {
                this.AddCardsToLocalPlayerInventorySignal.Dispatch(cardsToAdd);
            }

            foreach (var entry in playerInventory.Heroes)
            {
                string heroId = entry.Key;
                int owned = entry.Value;
                // Heroes with a count of 0 or less are skipped. The callback passed in is empty,
                // so granted cards are not reported back to this command.
                if (owned > 0)
                {
                    AddUnownedInitialCardsForHeroSignal.Dispatch(heroId, (cards) => { });
                }
            }
            
            this.FixupDecksSignal.Dispatch();
        }

        private bool IsSilverCard(int id)
        {
            return CardDataProvider.GetCardData(id).Set == "Silver";
        }
    }
}
