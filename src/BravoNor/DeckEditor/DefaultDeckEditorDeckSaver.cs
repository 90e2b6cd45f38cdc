/*
 * Saves or deletes the player deck whose id is set through SetDeckId, using injected services.
 * SaveOverDeck replaces the deck's name and card list, persists the change, and then records the
 * deck through RecentDeckHelper under its hero's faction.
 */
using System.Collections.Generic;
using BravoNor.Core.Services;
using BravoNor.Decks;

namespace BravoNor.DeckEditor
{
    public class DefaultDeckEditorDeckSaver : DeckEditorDeckSaver
    {
        private string DeckId;
        
        [Inject]
        public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject]
        public HeroDataService HeroDataService { private get; set; }
        [Inject]
        public RecentDeckHelper RecentDeckHelper { private get; set; }

        /// <summary>
        /// Must be called before the other methods, which all look up the deck by this id.
        /// </summary>
        public void SetDeckId(string id)
        {
            this.DeckId = id;
        }

        public string GetDeckName()
        {
            var deck = PlayerDeckProvider.FindDeckById(this.DeckId);
            return deck.Name;
        }

        public void SaveOverDeck(string name, IEnumerable<int> cards)
        {
            var deck = PlayerDeckProvider.FindDeckById(this.DeckId);
            deck.Name = name;
            // Clear followed by AddRange replaces the whole list, so cards must hold the complete
            // deck contents, duplicates included.
            deck.Cards.Clear();
            deck.Cards.AddRange(cards);
            
            PlayerDeckProvider.MarkDeckAsModified(this.DeckId);
            PlayerDeckProvider.PersistChanges();

            // Runs only after persisting; the faction is read from the hero data for the deck's
            // hero.
            var factionType = HeroDataService.GetHero(deck.HeroId).Faction;
            RecentDeckHelper.SaveRecentDeck(factionType, deck.HeroId, this.DeckId);
        }

        public void DeleteDeck()
        {
            PlayerDeckProvider.DeleteDeck(this.DeckId);
            // Deletion is persisted immediately.
            PlayerDeckProvider.PersistChanges();
        }
    }
}
