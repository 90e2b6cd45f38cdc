/*
 * Looks up the first target as a player view and has it build the block meter charge animation
 * from MeterValue and ChargeAmount.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class ChargeBlockMeterEventAction : VisualEffectEventAction
	{
		public int MeterValue;
		public int ChargeAmount;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			var target = EntityViewMapper.GetViewObject<PlayerView>(TargetIds[0]);
			return target.CreateChargeMeterAnimation(AnimationFactory, MeterValue, ChargeAmount);
		}
	}
}
