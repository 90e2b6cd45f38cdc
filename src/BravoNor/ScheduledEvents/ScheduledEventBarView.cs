using System;
using System.Collections.Generic;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
	/// <summary>
	/// Shows event points against reward thresholds and hands out animation processes that fill the
	/// bar from the current value toward a new total.
	/// </summary>
	public class ScheduledEventBarView : MonoBehaviour
	{
		public HeroesProgressBar ProgressBar;
		public float ProgressBarFillTime;
		public LeanTweenType ProgressBarFillTweenType;
		private int[] ProgressBarThresholds;
		private int CurrentProgressBarValue;
		
		/// <summary>
		/// Thresholds must be set before CreatePointAnimationProcess, which reads them and the
		/// value stored here.
		/// </summary>
		public void SetProgressBar(int[] thresholdValues, int currentValue)
		{
			CurrentProgressBarValue = currentValue;
			ProgressBarThresholds = thresholdValues;
			SetProgressBarFromValue(CurrentProgressBarValue);
		}
		
		private void SetProgressBarFromValue(int value)
		{
			int initialProgressValue;
			int goalValue;
			ScheduledEventRewardThresholdUtilities.GetProgressTowardsNextRewardCard(ProgressBarThresholds, value, out initialProgressValue, out goalValue);
			ProgressBar.SetProgress(initialProgressValue, goalValue);
		}

		/// <summary>
		/// CurrentProgressBarValue is not advanced here, so each call starts from the value last
		/// passed to SetProgressBar.
		/// </summary>
		public PointIncreaseAnimationProcess CreatePointAnimationProcess(int addedPoints)
		{
			var pointProcess = PointIncreaseAnimationProcessGenerator.Generate(ProgressBarThresholds,
				CurrentProgressBarValue, CurrentProgressBarValue + addedPoints);
			pointProcess.SetViewParameters(ProgressBar, ProgressBarFillTime, ProgressBarFillTweenType);
			return pointProcess;
		}

		public static class PointIncreaseAnimationProcessGenerator
		{
			// The generated animation process functions in terms of discrete actions, one for each point threshold that 
			// is encountered or ended upon.  When encountered, the animation will fill the bar to 100%, pause, and 
			// and await an external call to Continue(), which will fill additional points until the next threshold is
			// reached or the process has completed.  When a threshold is entirely filled over, the next card in the deck
			// will flip face up IF there is another card for the player. Otherwise there will be no flip, so the bar 
			// will just continue filling as expected.

			public static PointIncreaseAnimationProcess Generate(int[] pointThresholds, int startingPointAmount,
				int endingPointAmount)
			{
				var animProcess = new PointIncreaseAnimationProcess();
				// Points above the last threshold are dropped, so the animation never runs past
				// the final reward; an empty threshold array throws here.
				var maxPointThreshold = pointThresholds[pointThresholds.Length - 1];
				endingPointAmount = Math.Min(maxPointThreshold, endingPointAmount);
				// No gain, or a start already at or past the cap, yields a process with no fills,
				// which completes as soon as it is started.
				if (startingPointAmount >= endingPointAmount)
				{
					return animProcess;
				}

				var workingPointSum = startingPointAmount;
				var pointsToDistribute = endingPointAmount - startingPointAmount;
				var createdPartialFill = false;
				// Each pass consumes at least one point while points remain, so the loop ends once
				// the capped total is reached.
				while (workingPointSum < endingPointAmount)
				{
					int currentSpanStart;
					int currentSpanEnd;
					ScheduledEventRewardThresholdUtilities.GetProgressTowardsNextRewardCard(pointThresholds, workingPointSum, out currentSpanStart, out currentSpanEnd);
					
					// The span values are progress within the current reward segment, so this is
					// the points still needed to reach its threshold.
					var pointsRemainingInCurrentSpan = currentSpanEnd - currentSpanStart; // SPAN_END - WORKING_SUM
					var pointsForCurrentSpan = Math.Min(pointsRemainingInCurrentSpan, pointsToDistribute); // SPAN_END - WORKING_SUM OR NEW_POINTS
					
					// Is this the final point in the span?
					workingPointSum += pointsForCurrentSpan; // WORKING_SUM + (SPAN_END - WORKING_SUM OR NEW_POINTS), MIN 1 POINT
					pointsToDistribute -= pointsForCurrentSpan; // NEW_POINTS - (SPAN_END - WORKING_SUM OR NEW_POINTS), MIN 0 POINTS
					// True only when this pass reaches the threshold exactly, which schedules a
					// stop for collecting the reward.
					var animationCompleteFillsSpan = pointsForCurrentSpan == pointsRemainingInCurrentSpan; //WORKING_SUM == SPAN_END
					
					// Reaching the final threshold still stops for collection, but with no next
					// card to show.
					var animationCompleteFillsMaxThreshold = workingPointSum == maxPointThreshold;
					if (animationCompleteFillsSpan)
					{
						// 2) The animation should complete FILL of bar - create period after this fill, 
						// potentially with a card flip pending, depending on whether this filled bar is
						// the max publically available bar.
						animProcess.ScheduleCompleteFill(currentSpanStart, currentSpanEnd, !animationCompleteFillsMaxThreshold);
						createdPartialFill = true;
					}
					else
					{
						// 1) Animation does not complete FILL of bar
						int partialFillStart;
						// Recomputed at the new sum, so the partial fill animates from the old
						// span progress to the new one within the same segment.
						ScheduledEventRewardThresholdUtilities.GetProgressTowardsNextRewardCard(pointThresholds, workingPointSum, out partialFillStart, out currentSpanEnd);
						animProcess.SchedulePartialFill(currentSpanStart, partialFillStart, currentSpanEnd);

						createdPartialFill = false;
					}
				}

				// After a full fill with points below the cap, an empty fill of the next segment
				// shows the bar reset to its new span.
				if (createdPartialFill && endingPointAmount < maxPointThreshold)
				{
					int incompleteSpanStart, incompleteSpanEnd;
					ScheduledEventRewardThresholdUtilities.GetProgressTowardsNextRewardCard(pointThresholds,
						workingPointSum, out incompleteSpanStart, out incompleteSpanEnd);
					
					// Add one last increment so that the user can see that this is an incomplete span.
					animProcess.SchedulePartialFill(incompleteSpanStart, incompleteSpanStart, incompleteSpanEnd);
				}				
				return animProcess;
			}
		}

		/// <summary>
		/// Runs the scheduled fills one at a time; fills that collect a reward pause until Continue
		/// is called.
		/// </summary>
		public class PointIncreaseAnimationProcess
		{
			private HeroesProgressBar ProgressBar;
			private float TweenTime;
			private LeanTweenType TweenType;

			private Action<PointIncreaseAnimationProcess, bool> PausedOnBarFullAction; // Animation has completed fill of first span of new points - should wait for collect action.  bool parameter is whether next reward should be shown - use it to flip a card or not.
			private Action<PointIncreaseAnimationProcess> OnCompleteAction; // Animation has entirely completed.
															 
			private readonly List<ScheduledFill> ScheduledFills = new List<ScheduledFill>();
			/// <summary>
			/// Starts at -1 so the first advance selects fill 0.
			/// </summary>
			private int ActiveScheduledFillIndex = -1;
		
			public void SetViewParameters(HeroesProgressBar progressBar, float tweenTime, LeanTweenType tweenType)
			{
				ProgressBar = progressBar;
				TweenTime = tweenTime;
				TweenType = tweenType;
			}
			
			/// <summary>
			/// Both callbacks must be non-null; with no fills scheduled, onComplete runs at once
			/// inside this call.
			/// </summary>
			public void Start(Action<PointIncreaseAnimationProcess, bool> onPauseOnBarFull, Action<PointIncreaseAnimationProcess> onComplete)
			{
				PausedOnBarFullAction = onPauseOnBarFull;
				OnCompleteAction = onComplete;
				AdvanceFillSchedule();
			}
			
			/// <summary>
			/// Call only after the pause callback has fired, or the next tween starts while one is
			/// still running.
			/// </summary>
			public void Continue()
			{
				AdvanceFillSchedule();
			}

			private void AdvanceFillSchedule()
			{
				ActiveScheduledFillIndex++;
				if (ActiveScheduledFillIndex >= ScheduledFills.Count)
				{
					OnCompleteAction(this);
					return;
				}

				var scheduledFill = ScheduledFills[ActiveScheduledFillIndex];
				StartFillTween(scheduledFill);
			}

			private void StartFillTween(ScheduledFill fill)
			{
				var animationData = new HeroesProgressBar.AnimationData
				{
					Goal = fill.TargetFillAmount,
					InitialProgress = fill.StartingFillAmount,
					FinalProgress = fill.FinalFillAmount,
					TweenAnimationTime = TweenTime,
					TweenType = TweenType
				};
				// AddOnce so a callback from a later tween on the shared bar does not also
				// complete this fill.
				ProgressBar.OnTweenComplete.AddOnce(arg => HandleTweenDone(fill));
				ProgressBar.StartProgressTween(animationData);
			}

			private void HandleTweenDone(ScheduledFill fill)
			{
				if (fill.CollectReward)
				{
					PausedOnBarFullAction(this, fill.ShowNextCard);
				}
				else
				{
					AdvanceFillSchedule();
				}
			}
			
			/// <summary>
			/// Start, final and target are the segment's start and threshold, so the bar animates
			/// to full and then waits for collection.
			/// </summary>
			public void ScheduleCompleteFill(int startingAmount, int targetAmount, bool shouldShowNextCard)
			{
				ScheduledFills.Add(new ScheduledFill
				{
					StartingFillAmount = startingAmount, FinalFillAmount = targetAmount,
					TargetFillAmount = targetAmount,
					CollectReward = true, ShowNextCard = shouldShowNextCard
				});
			}
			
			/// <summary>
			/// Final is where the bar stops and target is the segment size the bar is drawn
			/// against.
			/// </summary>
			public void SchedulePartialFill(int partialFillStartingAmount, int partialFillFinalAmount, int partialFillTargetAmount)
			{
				ScheduledFills.Add(new ScheduledFill {StartingFillAmount = partialFillStartingAmount,
					FinalFillAmount = partialFillFinalAmount, TargetFillAmount = partialFillTargetAmount,
					CollectReward = false, ShowNextCard = false});
			}

			public class ScheduledFill
			{
				public int StartingFillAmount;
				public int FinalFillAmount;
				public int TargetFillAmount;
				public bool CollectReward;
				public bool ShowNextCard;
			}
		}
	}
}
