/*
 * Animates a change to the first target player's available sun as a gain or a deduction.
 */
namespace BravoNor.Game
{
	public class GainSunEventAction : VisualEffectEventAction
	{
		public int AvailableSun;
        public int AmountIncremented;
        public int AttemptedAmountIncremented;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<PlayerView>(TargetIds[0]);

			if (AmountIncremented > 0)
			{
				return target.CreateGainSunAnimation(AnimationFactory, AmountIncremented, AvailableSun);
			}

			// A zero or negative change takes this path with the amounts negated. For example,
			// AmountIncremented -2 becomes AmountDeducted 2.
			var info = new DebuffInfo
			{
				AmountDeducted = -AmountIncremented,
				AttemptedAmountDeducted = -AttemptedAmountIncremented,
				IsForFacedownCard = false
			};

			return target.CreateDeductSunAnimation(AnimationFactory, info);
		}
	}
}
