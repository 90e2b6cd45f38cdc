/*
 * Resets a card's view to a given entity state and removes its visual effects. It then waits
 * TIME_TO_WAIT_FOR_VISUALS (0.1 s) before completing, so the queue does not move on at once. If no
 * CardView exists for CardId, the reset is skipped but completion still follows the delay.
 */
using BravoNor.Engine;
using BravoNor.Utilities;

namespace BravoNor.Game
{
	public class CardResetEffectAnimation : EffectAnimation
	{
		private const float TIME_TO_WAIT_FOR_VISUALS = 0.1f;

		public int CardId;
		public EntityState CardState;

		private bool IsComplete;

		[Inject]
		public EntityViewMapper EntityViewMapper { private get; set; }

		[Inject]
		public TweenFactory TweenFactory { private get; set; }

		public override bool IsCompleted()
		{
			return IsComplete;
		}

		public override bool CanYield()
		{
			return IsCompleted();
		}

		protected override void OnStarted()
		{
			// The as cast gives null when the mapped view is not a CardView.
			var cardView = EntityViewMapper.GetViewObject(CardId) as CardView;
			if (cardView != null)
			{
				ResetCardFrame(cardView);
				RemoveVisualEffects(cardView);
			}

			TweenFactory.DelayedCall(TIME_TO_WAIT_FOR_VISUALS, Complete);
		}

		private void Complete()
		{
			IsComplete = true;
			CompleteSignal.Dispatch(this);
		}

		private void ResetCardFrame(CardView cardView)
		{
			// The dimmer is cleared before ResetState, then recalculated and reapplied afterwards,
			// so dimming matches the reset state. Frame data comes from CardState last.
			var dimmer = cardView.GetDimmer();

			dimmer.ClearDimmer();
			cardView.ResetState();
			dimmer.RecalculateColorValues();
			dimmer.ReapplyDimmer();

			cardView.GetFrame().SetDataFromState(CardState);
		}

		private void RemoveVisualEffects(CardView cardView)
		{
			var visualEffectManager = cardView.GetVisualEffectManager();
			visualEffectManager.DestroyAll();
		}
	}
}
