/*
 * Makes sure the pre-game selection model holds a hero and deck, falling back step by step when
 * the current choice is gone. For a real faction it tries SelectedDeckProvider.GetMostRecentDeck,
 * then the first deck id PlayerDeckProvider lists for the faction, and otherwise clears the
 * selection. Every path ends in PreGamePlayerSelectionModel.SetHeroAndDeck, either with a resolved
 * deck's hero and id or with two empty strings. HasSelectedDeck reads null or empty as no
 * selection.
 */
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Game;
using System;
using System.Collections.Generic;
using System.Linq;
using BravoNor;
using BravoNor.Core;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Inventory;
using UnityEngine;

namespace BravoNor.Decks
{
    public class SelectedDeckPersister
    {
        [Inject]
        public SelectedDeckProvider SelectedDeckProvider { private get; set; }
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public PreGamePlayerSelectionModel PreGamePlayerSelectionModel { private get; set; }
        [Inject]
        public GameConfig Config { private get; set; }

        public void EnsureDeckIsSelected()
        {
            // Acts only when the selected deck id no longer resolves. The faction then comes from
            // Config.PlayerSelectionData, not from the old deck.
            var playerDeck = PlayerDeckProvider.FindDeckById(PreGamePlayerSelectionModel.DeckId);

            if (playerDeck == null)
            {
                SelectDefaultDeck(Config.PlayerSelectionData.Faction);
            }
        }

        public void SelectDeck(string deckId)
        {
            PlayerDeck deck = PlayerDeckProvider.FindDeckById(deckId);

            if (deck != null)
            {
                // The hero is taken from the deck itself, so the hero and deck written to the
                // model always belong together.
                PreGamePlayerSelectionModel.SetHeroAndDeck(deck.HeroId, deck.Id);
            }
            else
            {
                ClearSelections();
            }
        }

        public virtual void SelectDefaultDeck(FactionType faction)
        {
            // None has no decks to choose from, so the selection is cleared.
            if (faction == FactionType.None)
            {
                ClearSelections();
            }
            else
            {
                SelectDeckForFaction(faction);
            }
        }

        private void SelectDeckForFaction(FactionType faction)
        {
            // GetMostRecentDeck already falls back to a recipe deck or a valid owned deck, so
            // SelectAnyDeck is reached only when that whole chain returned null. The recent deck
            // itself is used without a validity check.
            PlayerDeck recentDeckForFaction = SelectedDeckProvider.GetMostRecentDeck(faction);

            if (recentDeckForFaction != null)
            {
                PreGamePlayerSelectionModel.SetHeroAndDeck(recentDeckForFaction.HeroId, recentDeckForFaction.Id);
            }
            else
            {
                SelectAnyDeck(faction);
            }
        }

        private void SelectAnyDeck(FactionType faction)
        {
            List<string> deckIdsForFaction = PlayerDeckProvider.GetDeckIdsForFaction(faction);
            if (0 < deckIdsForFaction.Count)
            {
                // If this id does not resolve, SelectDeck clears the selection rather than trying
                // the next id.
                SelectDeck(deckIdsForFaction[0]);
            }
            else
            {
                ClearSelections();
            }
        }

        private void ClearSelections()
        {
            // Empty strings rather than null, which HasSelectedDeck treats as no deck.
            PreGamePlayerSelectionModel.SetHeroAndDeck(string.Empty, string.Empty);
        }

        public bool HasSelectedDeck()
        {
            return !string.IsNullOrEmpty(PreGamePlayerSelectionModel.DeckId);
        }
    }
}
