/*
 * Runs DeckEditorDeckValidator against a fixed set of fakes: one plant hero with Guardian and
 * Solar colours, seven cards, and an inventory with two copies of each. GetValidityOfDeck is
 * checked for the validity each illegal deck earns, and SanitizeDeckList for which cards it keeps.
 */
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Core.DeckEditor;
using BravoNor.Core.Services;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Data;
using Xunit;
using Validity = BravoNor.Core.DeckEditor.DeckEditorDeckValidator.DeckValidity;

namespace Tests.Core
{
    public class DeckEditorDeckValidatorTests
    {
        /// <summary>
        /// A HeroDataService backed by a dictionary. GetHero on an id that is not in it throws
        /// KeyNotFoundException.
        /// </summary>
        private class Heroes : HeroDataService
        {
            public readonly Dictionary<string, HeroConfig> Map = new Dictionary<string, HeroConfig>();
            public HeroConfig GetHero(string heroId) { return Map[heroId]; }
            public List<string> GetAllHeroIds() { return new List<string>(Map.Keys); }
        }

        /// <summary>
        /// Decks must hold exactly this many cards: three is too few and five is too many.
        /// </summary>
        private const int RequiredCount = 4;
        private const int Guardian1 = 101, Guardian2 = 102, Solar1 = 103, Kabloom1 = 104, ZombieCard = 201, PowerCard = 301, TokenCard = 302;

        private readonly DeckEditorDeckValidator Validator;
        private readonly PlayerInventory Inventory = new PlayerInventory();

        public DeckEditorDeckValidatorTests()
        {
            var heroes = new Heroes();
            // The only hero. It allows Guardian and Solar cards, so Kabloom1 is off-colour for it.
            heroes.Map["wall"] = new HeroConfig { Guid = "wall", Faction = FactionType.Plants, Colors = CardColor.Guardian | CardColor.Solar };
            var cards = new CardDataMapper();
            AddCard(cards, Guardian1, FactionType.Plants, CardColor.Guardian);
            AddCard(cards, Guardian2, FactionType.Plants, CardColor.Guardian);
            AddCard(cards, Solar1, FactionType.Plants, CardColor.Solar);
            AddCard(cards, Kabloom1, FactionType.Plants, CardColor.Kabloom);
            AddCard(cards, ZombieCard, FactionType.Zombies, CardColor.Guardian);
            // A plant Guardian card that passes the colour rule and is kept out only by its power
            // flag.
            AddCard(cards, PowerCard, FactionType.Plants, CardColor.Guardian).IsPower = true;
            // Likewise, this one is kept out only by its Token set.
            AddCard(cards, TokenCard, FactionType.Plants, CardColor.Guardian).Set = "Token";
            Validator = new DeckEditorDeckValidator { HeroDataService = heroes, CardDataProvider = cards };

            foreach (var id in new[] { Guardian1, Guardian2, Solar1, Kabloom1, ZombieCard, PowerCard, TokenCard })
            {
                // Two copies of every card are owned, so a third copy of any card counts as not
                // owned.
                Inventory.Cards[id] = 2;
            }
        }

        private static CardData AddCard(CardDataMapper cards, int id, FactionType faction, CardColor color)
        {
            // The default card is in the Silver set and usable, so each test card differs from a
            // legal card only where the constructor changes it.
            var card = new CardData { Id = id, Faction = faction, Color = color, Set = "Silver", Usable = true };
            cards.SetCardData(id, card);
            return card;
        }

        private static DeckData Deck(params int[] ids)
        {
            var deck = new DeckData();
            deck.MainDeckCardIds.AddRange(ids);
            return deck;
        }

        /// <summary>
        /// Always checks against the hero "wall", the required count of four and the shared
        /// inventory. Only the faction changes.
        /// </summary>
        private Validity Check(DeckData deck, FactionType faction = FactionType.Plants)
        {
            return Validator.GetValidityOfDeck(faction, "wall", deck, RequiredCount, Inventory);
        }

        [Fact]
        public void AcceptsALegalDeck()
        {
            // Guardian1 ×2, Guardian2 and Solar1 make four cards, all in the hero's colours, with
            // none over the two copies owned.
            Assert.Equal(Validity.Valid, Check(Deck(Guardian1, Guardian1, Guardian2, Solar1)));
        }

        [Fact]
        public void NamesWhatIsWrongWithAnIllegalDeck()
        {
            // An empty deck is reported as DeckIsEmpty rather than TooFewCards.
            Assert.Equal(Validity.DeckIsEmpty, Check(Deck()));
            Assert.Equal(Validity.TooFewCards, Check(Deck(Guardian1, Guardian2, Solar1)));
            Assert.Equal(Validity.TooManyCards, Check(Deck(Guardian1, Guardian1, Guardian2, Guardian2, Solar1)));
            // A colour the hero lacks, the other side's card, a power and a token are all out.
            Assert.Equal(Validity.InvalidCardsForHero, Check(Deck(Guardian1, Guardian2, Solar1, Kabloom1)));
            Assert.Equal(Validity.InvalidCardsForHero, Check(Deck(Guardian1, Guardian2, Solar1, ZombieCard)));
            Assert.Equal(Validity.InvalidCardsForHero, Check(Deck(Guardian1, Guardian2, Solar1, PowerCard)));
            Assert.Equal(Validity.InvalidCardsForHero, Check(Deck(Guardian1, Guardian2, Solar1, TokenCard)));
            // Three copies of a card the player holds twice.
            Assert.Equal(Validity.PlayerDoesntOwnCards, Check(Deck(Guardian1, Guardian1, Guardian1, Solar1)));
            // The same deck that passes for Plants fails when checked for Zombies.
            Assert.Equal(Validity.WrongFaction, Check(Deck(Guardian1, Guardian1, Guardian2, Solar1), FactionType.Zombies));
        }

        [Fact]
        public void SanitizingKeepsOnlyAllowedCardsUpToTheCopiesOwned()
        {
            // Tracing the input: Guardian1 ×3 is cut to the 2 owned, Kabloom1 is dropped for its
            // colour, ZombieCard for its faction, and Solar1 stays.
            var kept = Validator.SanitizeDeckList("wall", Deck(Guardian1, Guardian1, Guardian1, Kabloom1, Solar1, ZombieCard), Inventory);

            // Sorted because only the kept multiset is checked, not its order.
            kept.Sort();
            Assert.Equal(new List<int> { Guardian1, Guardian1, Solar1 }, kept);
        }
    }
}
