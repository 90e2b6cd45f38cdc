/*
 * Drives the animation of one quest panel after a match rollup, and the presentation type chooses
 * the path. A completed quest animates its progress bar and then shows a Collect button. A
 * progressed quest animates and then reports all rewards collected, and a new quest reports that
 * at once. StartPresentation must come first, because it stores the callback that
 * FinishCollectingRewards later calls. Collecting hands the panel's reward icons to the reward
 * tween utility together with dispatchers for the signals here. Progress tweens are kept by unique
 * id so that CleanUp can cancel those still running.
 */
using BravoNor.Quests.HeroQuest;
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;
using BravoNor.Utilities;

namespace BravoNor.Quests
{
	public class NormalQuestPanelProgressAndRewardPresentationController : QuestPanelProgressAndRewardPresentationController
	{
		private readonly QuestRollupQuestPresentation Presentation;
		private readonly QuestPanelView PanelView;
	    private readonly QuestPanelConfig QuestPanelConfig;
		private readonly GameObject ParentView;
		private readonly IQuestRewardTweenUtil RewardTweenUtil;

		private readonly float ProgressTweenTime;
		private readonly LeanTweenType ProgressTweenType;
		private readonly float CollectDelayBetweenMultipleRewards;
		private readonly float CollectFadeTime;
		private readonly float CollectTweenTime;
		private readonly LeanTweenType CollectTweenType;
		
		/// <summary>
		/// Set by StartPresentation and invoked only by FinishCollectingRewards.
		/// </summary>
		private Action OnComplete;
		
		/// <summary>
		/// These public fields are exposed again through the read-only properties below, and both
		/// reach the same Signal instances.
		/// </summary>
		public readonly Signal<QuestRollupQuestPresentation> BackingOnProgressAnimationStarted = new Signal<QuestRollupQuestPresentation>();
		public readonly Signal BackingOnCollectButtonShownSignal = new Signal();
		public readonly Signal BackingOnRewardCollectedSignal = new Signal();
		public readonly Signal BackingOnAllRewardsCollectedSignal = new Signal();

		/// <summary>
		/// Progress tweens keyed by their uniqueId; TrackTween fills it, and
		/// OnTrackedTweenCompleted or CleanUp empties it.
		/// </summary>
		private readonly Dictionary<int, LTDescr> ActiveTweens = new Dictionary<int, LTDescr>();

		public NormalQuestPanelProgressAndRewardPresentationController(QuestRollupQuestPresentation presentation,
			QuestPanelView panelView,
		    QuestPanelConfig questPanelConfig,
			GameObject parentView,
			IQuestRewardTweenUtil rewardTweenUtil,
			float progressTweenTime, 
			LeanTweenType progressTweenType,
			float collectDelayBetweenMultipleRewards,
			float collectFadeTime,
            float collectTweenTime,
            LeanTweenType collectTweenType)
		{
			Presentation = presentation;
			PanelView = panelView;
		    QuestPanelConfig = questPanelConfig;
			ParentView = parentView;
			RewardTweenUtil = rewardTweenUtil;

			ProgressTweenTime = progressTweenTime;
			ProgressTweenType = progressTweenType;
			CollectDelayBetweenMultipleRewards = collectDelayBetweenMultipleRewards;
			CollectFadeTime = collectFadeTime;
			CollectTweenTime = collectTweenTime;
            CollectTweenType = collectTweenType;
		}

		public Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted
		{
			get
			{
				return BackingOnProgressAnimationStarted;
			}
		}

		public Signal OnCollectButtonShownSignal
		{ 
			get
			{
				return BackingOnCollectButtonShownSignal;
			}
		}
		
		public Signal OnRewardCollectedSignal
		{
			get
			{
				return BackingOnRewardCollectedSignal;
			}
		}

		public Signal OnAllRewardsCollectedSignal
		{
			get
			{
				return BackingOnAllRewardsCollectedSignal;
			}
		}

		public void StartPresentation(Action onComplete)
		{
			OnComplete = onComplete;

			switch (Presentation.Type)
			{
				case QuestRollupQuestPresentationType.Completed:
					// The collect button appears only after the bar has tweened to its final
					// value.
					var questIdTrackingTween = StartProgressTween();
					questIdTrackingTween.onComplete = ShowCollectButton;
					break;
				case QuestRollupQuestPresentationType.Progressed:
					// Only a difference of exactly zero skips the tween. For example,
					// InitialProgress 3 and FinalProgress 5 give 2 and animate, while 4 and 4 give
					// 0 and send the signal at once.
					if (GetTotalProgressMade() == 0)
					{
						//Since there is no progress, then there is no reason to allow the user to "Collect" the rewards, this is just a glitch.
						DispatchAllRewardsCollectedSignal();
					}
					else
					{
						var tween = StartProgressTween();
						tween.onComplete = DispatchAllRewardsCollectedSignal;
					}
					break;
				// A new quest has no progress to show, so the panel reports that it is done right
				// away.
				case QuestRollupQuestPresentationType.NewQuest:
					DispatchAllRewardsCollectedSignal();
					break;
			}
		}

		private int GetTotalProgressMade()
		{
			var initialProgress = Presentation.InitialProgress;
			var finalProgress = Presentation.FinalProgress;
			return finalProgress - initialProgress;
		}

		private void DispatchAllRewardsCollectedSignal()
		{
			OnAllRewardsCollectedSignal.Dispatch();
		}

		/// <summary>
		/// Calls the callback stored by StartPresentation; calling this first invokes a null
		/// delegate and throws NullReferenceException.
		/// </summary>
		public void FinishCollectingRewards()
		{
			OnComplete();
		}

		public void CleanUp()
		{
			foreach(var tweenKey in ActiveTweens.Keys)
			{
				var tween = ActiveTweens[tweenKey];
				// A descriptor whose uniqueId no longer matches the key it was stored under is
				// skipped, so only the tween that was tracked gets cancelled.
				if(tween.uniqueId == tweenKey)
				{
					tween.cancel();
				}
			}
			// Cleared after the loop, because removing entries while enumerating Keys would throw.
			ActiveTweens.Clear();
		}

		/// <summary>
		/// Animates the bar from InitialProgress to FinalProgress over ProgressTweenTime and passes
		/// each value, with the panel's goal, to SetProgress; the caller decides what happens when
		/// the tween finishes.
		/// </summary>
		private LTDescr StartProgressTween()
		{
			var goal = Presentation.PanelData.Goal;
			var startingValue = Presentation.InitialProgress;
			var endingValue = Presentation.FinalProgress;
			var tween = TweenFactory.GetInstance().Value(PanelView.gameObject, (Action<float>)((rot) =>
			{
				PanelView.SetProgress(rot, goal);
			}), startingValue, endingValue , ProgressTweenTime);
			tween.tweenType = ProgressTweenType;
            TrackTween(tween);

			// Listeners hear that the animation started as soon as the tween is set up, before it
			// plays out.
			OnProgressAnimationStarted.Dispatch(Presentation);
			return tween;
		}

		private void ShowCollectButton()
		{
			PanelView.SetCollectable(true);
			OnCollectButtonShownSignal.Dispatch();
		}

		/// <summary>
		/// SetCollectable(false) turns off the Collect state before the reward tweens start.
		/// </summary>
		public void StartCollectingRewards()
		{
			PanelView.SetCollectable(false);

			// The utility gets OnRewardCollectedSignal.Dispatch for single rewards and the
			// all-collected dispatcher for the end; the Progressed and NewQuest paths send that
			// same all-collected signal without collecting anything.
			RewardTweenUtil.CollectRewards(new QuestRewardTweenTweenUtil.RewardCollectionArgs()
			{
                QuestPanelConfig = QuestPanelConfig,
				ParentViewWithCanvas = ParentView,
				DataArgs = Presentation.PanelData,
				DelayBetweenMultipleRewards = CollectDelayBetweenMultipleRewards,
				FadeTime = CollectFadeTime,
				TweenTime = CollectTweenTime,
                TweenType = CollectTweenType,
				RewardsIconViewList = PanelView.RewardIconViews,
				OnRewardCollectedAction = OnRewardCollectedSignal.Dispatch,
				OnRewardAllCollectedAction = DispatchAllRewardsCollectedSignal,
				RewardPanelTransform = PanelView.RewardPanel.transform
			});
			// Make sure quest rewards are hidden until all rewards are collected so they don't trickle in later after the reward phase is done.
			PanelView.RewardPanel.gameObject.SetActive(false);
		}

		/// <summary>
		/// Stores the tween under its uniqueId and registers OnTrackedTweenCompleted, with that id
		/// as the callback parameter.
		/// </summary>
		private void TrackTween(LTDescr tween)
		{
			var tweenId = tween.uniqueId;
			ActiveTweens[tweenId] = tween;
			tween.setOnComplete(OnTrackedTweenCompleted, tweenId);
		}

		/// <summary>
		/// Drops the finished tween from ActiveTweens so CleanUp leaves it alone; the parameter is
		/// the boxed id passed by TrackTween.
		/// </summary>
		private void OnTrackedTweenCompleted(object tweenCallbackObj)
		{

			var tweenId = (int)tweenCallbackObj;
			ActiveTweens.Remove(tweenId);
		}
	}
}
