using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.HeroSelect;
using strange.extensions.signal.impl;
using BravoNor.Application;
using BravoNor.DeckEditor;
using BravoNor.Decks;


namespace BravoNor.UI
{
    /// <summary>
    /// Carries the faction whose heroes are offered for a new deck.
    /// </summary>
    public class ShowSelectHeroForNewDeckScreenSignal : Signal<FactionType> 
    {
        // Nothing needed here - base Signal implementation is fine
    }
}
