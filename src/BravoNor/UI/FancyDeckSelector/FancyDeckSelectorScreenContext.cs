/*
 * Holds the settings for one opening of the deck selector screen. The mediator reads
 * EnableInvalidCustomDeckSelection to decide whether a deck that fails validation can still be
 * picked.
 */
using BravoNor.Engine;

namespace BravoNor.UI.FancyDeckSelector
{
    public class FancyDeckSelectorScreenContext
    {
        public FactionType StartingFaction;
        public bool FlippyTappy;
        public bool ShowSelectionIndicator;
        public bool SingleTapShowsInfo;
        public bool EnableDelete;
        public bool EnableCreateNewDeck;
        public bool EnableInvalidCustomDeckSelection;
        public bool ShowBackgroundFade;
    }
}
