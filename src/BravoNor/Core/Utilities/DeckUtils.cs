using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Utilities
{
    public static class DeckUtils
    {
        /// <summary>
        /// A new, empty deck entity with its minimum size and whether it is shuffled at the start.
        /// </summary>
        public static Entity CreateDeck(EntityModel model, int minimumDeckSize, bool shuffleAtStart)
        {
            var deck = model.CreateEntity();
            var deckComponent = deck.AddComponent<Deck>();
            deckComponent.MinimumSize = minimumDeckSize;
            deckComponent.ShuffleAtStartOfGame = shuffleAtStart;
            deck.AddComponent<OrderedCardPool>();
            return deck;
        }
    }
}
