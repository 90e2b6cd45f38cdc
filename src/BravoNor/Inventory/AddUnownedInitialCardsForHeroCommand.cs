/*
 * Grants a hero's starting cards, taken from the deck named "New User Initial Cards". Cards are
 * granted only for hero colours that pass their completion-tag check. Matching cards are counted
 * into a card-id-to-count dictionary. The counts are then trimmed by the copies the local
 * inventory already holds, dispatched through AddCardsToLocalPlayerInventorySignal and persisted.
 * After that, each colour's tag is written with the value 1. The injected callback always receives
 * the final dictionary, which can be empty.
 */
using System;
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using BravoNor.Identity;
using BravoNor.LocalDataStore;
using BravoNor.PVP;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    /// <summary>
    /// Adds card received in initial deck if player does not own a deck with the corresponding color
    /// </summary>
    public class AddUnownedInitialCardsForHeroCommand : TimedCommand
    {
        /// <summary>
        /// Holds the initial-cards deck once GetInitialCardsDeck has loaded it, so every colour in
        /// one run reuses a single lookup.
        /// </summary>
        private DeckData InitialCardsDeck;

        public AddUnownedInitialCardsForHeroCommand()
        {

        }

        /// <summary>
        /// The hero whose colours decide which initial cards are granted. It is supplied together
        /// with the callback when AddUnownedInitialCardsForHeroSignal is dispatched.
        /// </summary>
        [Inject]
        public string HeroId
        {
            private get;
            set;
        }

        /// <summary>
        /// Invoked at the end of OnExecute with the cards actually granted.
        /// FixupLocalPlayerInventoryCommand passes an empty lambda here.
        /// </summary>
        [Inject]
        public Action<Dictionary<int, int>> CardsAddedCallback
        {
            private get;
            set;
        }

        [Inject]
        public HeroDataService HeroDataService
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
        public UserService UserService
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
        public DeckDataService DeckDataService
        {
            private get;
            set;
        }

        [Inject]
        public LocalDataProvider LocalDataProvider
        {
            private get;
            set;
        }

        [Inject]
        public PlayerInventoryHolder PlayerInventoryHolder
        {
            private get;
            set;
        }

        /// <summary>
        /// Example: a hero with two colours that both pass the tag check collects every
        /// initial-deck card of either colour. A card of both colours matches in each colour pass,
        /// so it is counted 2 before owned copies are subtracted.
        /// </summary>
        protected override void OnExecute()
        {
            HeroConfig hero = this.HeroDataService.GetHero(this.HeroId);
            var colorsForHero = CardColorUtils.GetColors(hero.Colors);
            var cardsToAdd = new Dictionary<int, int>();
            var tagsToApply = new List<UserTag>();

            // Check all validation for all colors before granting any rewards
            // Do not apply card set color tag if player has already completed a set of that color
            for(var i = 0; i < colorsForHero.Count; i++)
            {
                CardColor currentColor = colorsForHero[i];
                UserTag setCompleteTag = GetCompletionTagForColor(currentColor);
                if (this.UserService.GetTagValue(setCompleteTag) > 1)
                {
                    continue;
                }

                // The tag is only queued here. It is written after the cards have been granted, in
                // the last loop of this method.
                tagsToApply.Add(setCompleteTag);

                DeckData initialCardsDeck = GetInitialCardsDeck();

                for(var j = 0; j < initialCardsDeck.MainDeckCardIds.Count; j++)
                {
                    int cardId = initialCardsDeck.MainDeckCardIds[j];
                    CardData cardData = this.CardDataProvider.GetCardData(cardId);
                    // Deck cards that do not carry the current colour are skipped in this pass and
                    // may still match another of the hero's colours.
                    if (!CardColorUtils.HasFlag(cardData.Color, currentColor))
                    {
                        continue;
                    }

                    PlayerInventoryUtility.AddCardToInventory(cardId, cardsToAdd, 1);
                }
            }

            // Lowers each count by the copies already owned, so the grant only tops the collection
            // up.
            StripAlreadyOwnedCards(cardsToAdd);

            // When every card was already owned, nothing is dispatched or persisted. The queued
            // tags are still applied and the callback still runs.
            if (cardsToAdd.Count > 0)
            {
                this.AddCardsToLocalPlayerInventorySignal.Dispatch(cardsToAdd);
                this.LocalDataProvider.PersistLocalData();
            }

            for (var i = 0; i < tagsToApply.Count; i++)
            {
                this.UserService.Tag(tagsToApply[i], 1);
            }

            this.CardsAddedCallback(cardsToAdd);
        }

        /// <summary>
        /// Example: with cardsToAdd {7:2} and 1 copy owned, the result is {7:1}; with 2 or more
        /// copies owned, the entry is removed. The keys are copied to a list first because the
        /// dictionary is changed inside the loop.
        /// </summary>
        private void StripAlreadyOwnedCards(Dictionary<int, int> cardsToAdd)
        {
            var playerInventory = this.PlayerInventoryHolder.GetLocalPlayerInventory();
            var cardIdsToCheck = new List<int>();
            cardIdsToCheck.AddRange(cardsToAdd.Keys);
            for (var i = 0; i < cardIdsToCheck.Count; i++)
            {
                int cardId = cardIdsToCheck[i];
                int numberToAdd = cardsToAdd[cardId];

                if (playerInventory.Cards.ContainsKey(cardId))
                {
                    int numberOwned = playerInventory.Cards[cardId];
                    int updatedNumberToAdd = numberToAdd - numberOwned;
                    if (updatedNumberToAdd <= 0)
                    {
                        cardsToAdd.Remove(cardId);
                    }
                    else
                    {
                        cardsToAdd[cardId] = updatedNumberToAdd;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the deck by name on first use and returns the same object on later calls within
        /// this command instance.
        /// </summary>
        private DeckData GetInitialCardsDeck()
        {
            if (this.InitialCardsDeck == null)
            {
                this.InitialCardsDeck = this.DeckDataService.GetDeck("New User Initial Cards");
            }
            return this.InitialCardsDeck;
        }

        /// <summary>
        /// Maps a single colour to its card-pack tag. Any value not listed in the switch throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private UserTag GetCompletionTagForColor(CardColor color)
        {
            switch (color)
            {
                case CardColor.Kabloom:
                    return UserTag.ReceivedCardPackKabloom;
                case CardColor.MegaGro:
                    return UserTag.ReceivedCardPackMegaGro;
                case CardColor.Guardian:
                    return UserTag.ReceivedCardPackGuardian;
                case CardColor.Smarty:
                    return UserTag.ReceivedCardPackSmarty;
                case CardColor.Solar:
                    return UserTag.ReceivedCardPackSolar;
                case CardColor.Brainy:
                    return UserTag.ReceivedCardPackBrainy;
                case CardColor.Hearty:
                    return UserTag.ReceivedCardPackHearty;
                case CardColor.Sneaky:
                    return UserTag.ReceivedCardPackSneaky;
                case CardColor.Hungry:
                    return UserTag.ReceivedCardPackHungry;
                case CardColor.Madcap:
                    return UserTag.ReceivedCardPackMadCap;
            }
            throw new ArgumentOutOfRangeException("color", color, null);
        }
    }
}
