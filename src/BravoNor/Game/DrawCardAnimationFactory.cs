/*
 * Builds one animation that draws a list of cards into a hand.
 */
using System.Collections.Generic;

namespace BravoNor.Game
{
	public interface DrawCardAnimationFactory
	{
		DrawCardsForHandAnimation CreateAnimation(EffectAnimationFactory factory, List<CardView> cards, HandView hand);
	}
}
