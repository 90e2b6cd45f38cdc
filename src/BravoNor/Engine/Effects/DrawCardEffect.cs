using BravoNor.Engine.Components;
using BravoNor.Engine.Components.Data;

namespace BravoNor.Engine.Effects
{
    /*  An effect that causes a card to be drawn. It indicates the guid of the deck, the guid of the hand, and also the
     *  location in the world (by guid) of the overarching player location. The client should be responsible for figuring
     *  out where on the screen the card should be drawn from, but this location will be important for the server to
     *  simulate state consistency.
     *
     *  The client is not responsible for performing the action, and this is mostly done because if there is a tutor
     *  effect prior to the draw, a random card on the client is going to get the effect instead of the card the player
     *  intended to draw. The client is going to know the intended result visually, even if the card was hidden.
     *
     *  If the player is making a selection of card to draw (i.e. they are selecting with a tutor effect), there would
     *  be a blocking effect with a PlayerDrawsCardMessage as a 'draw card' effect.
     *
     *  \ingroup effects
     */
    public class DrawCardEffect : NonBlockingEffect
    {
        /// <summary>
        /// These ids live in Data under EffectValue keys rather than in fields, and are read back
        /// through GetEntityId.
        /// </summary>
        public int HandId
        {
            get { return Data.GetEntityId(EffectValue.HandId); }
            set { Data.SetValue(EffectValue.HandId, value); } 
        }
        
        public int DeckId
        {
            get { return Data.GetEntityId(EffectValue.DeckId); }
            set { Data.SetValue(EffectValue.DeckId, value); } 
        }
        
        /// <summary>
        /// Records the card actually drawn, so the client shows the card the server picked even
        /// when that card was hidden.
        /// </summary>
        public int DrawnCardId
        {
            get { return Data.GetEntityId(EffectValue.DrawnCardId); }
            set { Data.SetValue(EffectValue.DrawnCardId, value); } 
        }
    }
}
