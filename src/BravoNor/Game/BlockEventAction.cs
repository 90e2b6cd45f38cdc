/*
 * Builds the reaction to a blocked hit by setting the damage sound parameter to the blocked
 * amount, then having the first target play a block animation with BlocksRemaining.
 */
using UnityEngine;

namespace BravoNor.Game
{
	public class BlockEventAction : VisualEffectEventAction
	{
		[Inject]
		public SoundManagerInterface SoundManager { protected get; set; }

		public int BlocksRemaining;
		public int DamageAmountBlocked;

		public override EffectAnimation CreateCommonTargetReactionAnimation()
		{
			// Only TargetIds[0] reacts, and an empty TargetIds list throws here.
			var target = EntityViewMapper.GetViewObject<PlayerTarget>(TargetIds[0]);
			// The blocked amount drives the same sound parameter as damage dealt.
			SoundManager.GlobalStatUpdate(AudioRTPCList.DAMAGEACTIONSTARTEDRTPC, DamageAmountBlocked);
			return target.CreateBlockAnimation(AnimationFactory, BlocksRemaining);
		}
	}
}
