using UnityEngine;

namespace BravoNor.Game
{
	public class ChargeBlockMeterEventAction : VisualEffectEventAction
	{
		public int MeterValue;
		public int ChargeAmount;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			// The first target is the player whose meter fills to MeterValue by ChargeAmount.
			var target = EntityViewMapper.GetViewObject<PlayerView>(TargetIds[0]);
			var animation = target.CreateChargeMeterAnimation(AnimationFactory, MeterValue, ChargeAmount);
			return animation;
		}
	}
}
