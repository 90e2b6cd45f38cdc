/*
 * Extends the draw factory with a callout animation for a single card.
 */
namespace BravoNor.Game
{
	public interface DrawCardForHandAnimationFactory : DrawCardAnimationFactory
	{
		DrawCardCalloutAnimation CreateCalloutAnimation(EffectAnimationFactory factory, CardView card, HandView hand);
	}
}
