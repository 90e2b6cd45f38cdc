/*
 * Looks up the first target as a card target and has it build a buff animation from the attack and
 * health deltas.
 */
namespace BravoNor.Game
{
	public class BuffEventAction : VisualEffectEventAction
	{
		public int AttackDelta;
		public int HealthDelta;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<CardTarget>(TargetIds[0]);
			return target.CreateBuffAnimation(AnimationFactory, LocalCardChecker, AttackDelta, HealthDelta);
		}
	}
}
