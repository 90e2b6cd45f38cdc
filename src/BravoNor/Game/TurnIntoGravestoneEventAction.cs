/*
 * Looks up the first target as a card target and has it animate turning into a gravestone with the
 * given entity state.
 */
using BravoNor.Engine;

namespace BravoNor.Game
{
	public class TurnIntoGravestoneEventAction : VisualEffectEventAction
	{
		public EntityState CardState;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<CardTarget>(TargetIds[0]);
			return target.CreateTurnIntoGravestoneAnimation(AnimationFactory, CardState);
		}
	}
}
