/*
 * Heals the card frame by HealAmount in one step. OnStarted marks the animation complete and
 * dispatches CompleteSignal at once.
 */
using BravoNor.Common;

namespace BravoNor.Game
{
	public class CardHealAnimation : EffectAnimation
	{
		public CardFrameView Frame;
		public int HealAmount;

		private bool IsComplete;

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return IsComplete;
		}

		protected override void OnStarted()
		{
			Frame.HealDamage(HealAmount);

			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}
	}
}
