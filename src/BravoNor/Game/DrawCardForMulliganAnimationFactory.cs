using System.Collections.Generic;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds the animation that draws the opening hand into a hand.
    /// </summary>
    public interface DrawCardForMulliganAnimationFactory
    {
        DrawCardsForHandAnimation CreateAnimation(EffectAnimationFactory factory, List<CardView> cards, HandView hand);
    }
}
