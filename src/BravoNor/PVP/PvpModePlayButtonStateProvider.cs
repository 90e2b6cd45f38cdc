/*
 * Decides whether the PvP play button is enabled, based on the persisted faction selection and the
 * most recent deck for that faction.
 */
using BravoNor.Decks;
using BravoNor.Engine;
using BravoNor.Engine.Data;

namespace BravoNor.PVP
{
    public class PvpModePlayButtonStateProvider
    {
        [Inject]
        public PvpSelectionPersister SelectionPersister { private get; set; }

        [Inject]
        public SelectedDeckProvider DeckProvider { private get; set; }

        public bool IsPlayButtonEnabled()
        {
            FactionType faction = SelectionPersister.GetFaction();
            // With no faction chosen the button is disabled without looking up a deck; otherwise
            // the deck's validity decides.
            if (faction == FactionType.None)
            {
                return false;
            }

            PlayerDeck deck = DeckProvider.GetMostRecentDeck(faction);
            bool isValid = DeckProvider.IsValidDeck(deck);
            return isValid;
        }
    }
}
