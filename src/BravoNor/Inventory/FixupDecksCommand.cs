/*
 * Goes through every hero's player decks and removes cards that DeckEditorUtils does not allow in
 * that hero's main deck. Each changed deck is then refilled with AutoDeckBuilder, marked as
 * modified and saved through PlayerDeckProvider. Heroes whose deck list is null are skipped, and
 * unchanged decks are neither rebuilt nor saved.
 */
using BravoNor.Application;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Decks;
using BravoNor.Game;
using strange.extensions.injector.api;

namespace BravoNor.Inventory
{
    public class FixupDecksCommand : HeroesCommand
    {
        public FixupDecksCommand() { }

        [Inject]
        public HeroDataService HeroDataService
        {
            private get;
            set;
        }

        [Inject]
        public PlayerDeckProvider PlayerDeckProvider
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
        public AutoDeckBuilder AutoDeckBuilder
        {
            get;
            set;
        }

        public override void Execute()
        {
            var heroIds = this.HeroDataService.GetAllHeroIds();

            for (var i = 0; i < heroIds.Count; i++)
            {
                string heroId = heroIds[i];
                var hero = this.HeroDataService.GetHero(heroId);

                var decksForhero = PlayerDeckProvider.GetDeckIdsForHero(heroId);

                if (decksForhero == null)
                {
                    continue;
                }

                for (var j = 0; j < decksForhero.Count; j++)
                {
                    var deckModified = false;
                    var deckId = decksForhero[j];
                    var deck = PlayerDeckProvider.FindDeckById(deckId);

                    // List.Remove takes out the first copy of the id. That copy is the one at
                    // index k, because any earlier copy of a disallowed id would already have been
                    // removed. Decrementing k makes the card that shifts into slot k the next one
                    // checked.
                    for(var k = 0; k < deck.Cards.Count; k++)
                    {
                        int cardId = deck.Cards[k];
                        CardData cardData = CardDataProvider.GetCardData(cardId);

                        if (!DeckEditorUtils.IsCardAllowedInMainDeck(hero, cardData))
                        {
                            deckModified = true;
                            deck.Cards.Remove(cardId);
                            k--;
                        }
                    }

                    if (deckModified)
                    {
                        // The remaining cards seed a new DeckData for BuildDeckForHero, and the
                        // builder's resulting main deck then replaces the deck's cards.
                        var deckData = new DeckData();
                        deckData.MainDeckCardIds.AddRange(deck.Cards);
                        var autoDeckResults = AutoDeckBuilder.BuildDeckForHero(deck.HeroId, string.Empty, deckData, true);

                        deck.Cards.Clear();
                        deck.Cards.AddRange(autoDeckResults.DeckData.MainDeckCardIds);

                        // PersistChanges runs once for each modified deck, not once after the
                        // loops.
                        PlayerDeckProvider.MarkDeckAsModified(deck.Id);
                        PlayerDeckProvider.PersistChanges();
                    }
                }
            }
        }
    }
}
