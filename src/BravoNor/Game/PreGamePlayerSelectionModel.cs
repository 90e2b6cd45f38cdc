/*
 * Holds the hero and deck chosen before a game. Both stay null until SetHeroAndDeck sets them
 * together.
 */
namespace BravoNor.Game
{
    public class PreGamePlayerSelectionModel
    {
        public string HeroId { get; private set; }

        public string DeckId { get; private set; }

        public void SetHeroAndDeck (string heroId, string deckId)
        {
            HeroId = heroId;
            DeckId = deckId;
        }
    }
}
