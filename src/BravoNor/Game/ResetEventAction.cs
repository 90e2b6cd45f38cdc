/*
 * Builds a card reset animation for the card given by this action's own CardId, passing along the
 * entity state to show.
 */
using FullSerializer;
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class ResetEventAction : VisualEffectEventAction
	{
		public int CardId;
		public EntityState CardState;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var animation = AnimationFactory.CreateEffectAnimation<CardResetEffectAnimation>();
			animation.CardId = CardId;
			animation.CardState = CardState;
			return animation;
		}
	}
}
