/*
 * Runs the event-point step of the game-over rewards. Show sets up the boost icon from the
 * original boost count and then hands over to the base presentation. With a point multiplier, the
 * collect animation becomes a chain: the boost icon is emptied, its empty signal reveals the bonus
 * icons and plays the bonus animation, and the finished state is handled after that. After the
 * reward tween, the progress bar fills by the multiplied points, and completion is signaled once
 * EndDelay has passed.
 */
using BravoNor.Common;
using BravoNor.ScheduledEvents;
using BravoNor.Utilities;

namespace BravoNor.GameOver
{
	public class GameOverEventPointRewardsPresentationController : GameOverRewardsBasePresentationController
	{
		private GameOverEventPointRewardsPresentationView EventPointsView;

		public override bool IsNeeded(GameOverRewardsViewContext context)
		{
			// If the base points are zero or negative, this step is skipped entirely.
			return context.Rewards.BaseEventPoints > 0;
		}

		protected override string GetRewardLabelText()
		{
			return string.Format("+{0}", Context.Rewards.BaseEventPoints);
		}

		public override void Show(GameOverRewardPresentationView view, GameOverRewardsViewContext context)
		{
			EventPointsView = (GameOverEventPointRewardsPresentationView) view;
			
			EventPointsView.BonusesRootObject.SetActive(false);
			EventPointsView.ScheduledEventRewardScreenView.gameObject.SetActive(true);
			// The icon shows boosts only when the match began with at least one boost. Otherwise
			// its timer counts down from the current event.
			var hasBonusIcon = context.Rewards.OriginalEventBoostsCount > 0;
			EventPointsView.ScheduledEventRewardScreenView.BoostIconView.SetBoostsAvailable(hasBonusIcon, string.Empty, true);
			
			if (hasBonusIcon)
			{
				EventPointsView.ScheduledEventRewardScreenView.BoostIconView.SetTimerFull();
			}
			else
			{
				EventPointsView.ScheduledEventRewardScreenView.BoostIconView.SetTimerCountdownFromCurrentEvent(() => {});
			}

			base.Show(view, context);
		}

		protected override void StartCollectAnimation()
		{
			if (Context.Rewards.HasEventPointMultiplier())
			{
				EventPointsView.MultiplierTextField.text = string.Format("{0}x", Context.Rewards.EventPointMultiplier);

				// Index 0 is read without a check, so a multiplier needs at least one bonus
				// colour. The second class icon appears only when there are two or more colours.
				var cardColors = CardColorUtils.GetColors(Context.Rewards.EventPointBonusColors);
				
				EventPointsView.FirstClassBonusImage.gameObject.SetActive(true);
				EventPointsView.FirstClassBonusImage.sprite = EventPointsView.ClassIcons.GetForCardColor(cardColors[0]);
				var twoBonusClass = cardColors.Count > 1;
				EventPointsView.SecondClassBonusImage.gameObject.SetActive(twoBonusClass);

				if (twoBonusClass)
				{
					EventPointsView.SecondClassBonusImage.sprite = EventPointsView.ClassIcons.GetForCardColor(cardColors[1]);
				}
				
				// AddOnce is registered before the icon is set to no boosts, so OnIconDepleted
				// continues the sequence a single time once the icon reports empty.
				EventPointsView.ScheduledEventRewardScreenView.BoostIconView.OnBecomeEmptySignal.AddOnce(OnIconDepleted);
				EventPointsView.ScheduledEventRewardScreenView.BoostIconView.SetBoostsAvailable(false, string.Empty, false);
			}
			else
			{
				base.StartCollectAnimation();
			}
		}

		private void OnIconDepleted()
		{
			// From here on, each UpdateRewardAmountText call on the view rewrites the amount with
			// the multiplied points.
			EventPointsView.OnUpdateRewardAmountSignal.AddListener(OnUpdateRewardAmount);
			
			EventPointsView.BonusesRootObject.SetActive(true);
			EventPointsView.ScheduledEventRewardScreenView.BoostIconView.SetTimerCountdownFromCurrentEvent(() => {});
			
			var collectAnimFinishedState = (AnimationParameter) View.CollectAnimFinishedState;
			// The finished-state handler is registered here because OnCollectAnimFinished is left
			// empty, so HandleCollectAnimFinished runs only after the bonus animation.
			View.StateMachineBehaviourListener.RegisterEnterAction(collectAnimFinishedState.Id, HandleCollectAnimFinished);
			View.RewardAnimator.SetTrigger(EventPointsView.ShowBonusesAnimation);
			// Update(0f) makes the animator act on the trigger at once without advancing time.
			View.RewardAnimator.Update(0f);
		}

		private void OnUpdateRewardAmount()
		{
			View.RewardAmount.text = string.Format("+{0}", Context.Rewards.GetMultipliedEventPoints());
		}

		protected override void OnCollectAnimFinished()
		{
			//Animation will be triggered from the end event action
		}

		protected override void OnRewardTweenFinished()
		{
			// The bar is fed the multiplied total, not BaseEventPoints.
			var animProcess = EventPointsView.ScheduledEventRewardScreenView.ProgressBarView.CreatePointAnimationProcess(Context.Rewards.GetMultipliedEventPoints());
			animProcess.Start(OnProgressBarFilledToReward, OnProgressBarFinishedFilling);
		}

		private void OnProgressBarFilledToReward(ScheduledEventBarView.PointIncreaseAnimationProcess animProcess, bool shouldReplaceCard)
		{
			// Passing animProcess.Continue lets the bar resume only after the reward view finishes
			// collecting.
			EventPointsView.ScheduledEventRewardScreenView.ScheduledEventRewardView.StartCollect(animProcess.Continue, shouldReplaceCard);
		}
		
		private void OnProgressBarFinishedFilling(ScheduledEventBarView.PointIncreaseAnimationProcess animProcess)
		{
			TweenFactory.GetInstance().DelayedCall(EventPointsView.EndDelay, SignalCompletion);
		}
	}
}
