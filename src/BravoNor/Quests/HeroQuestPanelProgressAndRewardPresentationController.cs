/*
 * Animates a hero quest panel's progress bar, then drives reward collection, reporting each stage
 * through signals. StartPresentation stores the caller's callback and branches on the presentation
 * type. A completed quest tweens its progress and then shows the collect button. A progressed
 * quest tweens and then dispatches the all-collected signal, and a new quest dispatches that
 * signal at once. StartCollectingRewards hands the reward icons to the reward tween utility, which
 * reports back through this controller's signals. Progress tweens are recorded in ActiveTweens so
 * CleanUp can cancel the ones this controller still owns.
 */
using System;
using BravoNor.Quests.HeroQuest;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Quests
{
    public class HeroQuestPanelProgressAndRewardPresentationController
        : QuestPanelProgressAndRewardPresentationController
    {
        private readonly QuestRollupQuestPresentation Presentation;
        private readonly HeroQuestPanelProgressView HeroQuestPanelProgressView;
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
        /// Stored by StartPresentation and invoked only by FinishCollectingRewards, so
        /// StartPresentation must run first.
        /// </summary>
        private Action OnComplete;
        public readonly Signal<QuestRollupQuestPresentation> BackingOnProgressAnimationStarted
            = new Signal<QuestRollupQuestPresentation>();

        public readonly Signal BackingOnCollectButtonShownSignal
            = new Signal();

        public readonly Signal BackingOnRewardCollectedSignal
            = new Signal();

        public readonly Signal BackingOnAllRewardsCollectedSignal
            = new Signal();

        /// <summary>
        /// Maps the uniqueId a tween had when it was tracked to its descriptor. Entries are removed
        /// when the tracked tween completes, so what remains at CleanUp was never reported
        /// finished.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<int, LTDescr> ActiveTweens
            = new System.Collections.Generic.Dictionary<int, LTDescr>();

        public HeroQuestPanelProgressAndRewardPresentationController(QuestRollupQuestPresentation presentation,
            HeroQuestPanelProgressView panelView, QuestPanelConfig questPanelConfig, GameObject parentView,
            IQuestRewardTweenUtil rewardTweenUtil, float progressTweenTime, LeanTweenType progressTweenType, float collectDelayBetweenMultipleRewards, float collectFadeTime, float collectTweenTime, LeanTweenType collectTweenType)
        {
            Presentation = presentation;
            HeroQuestPanelProgressView = panelView;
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

        /// <summary>
        /// The public getters expose the backing signals so listeners can subscribe, and the
        /// controller dispatches through these getters as well.
        /// </summary>
        public Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted => BackingOnProgressAnimationStarted;

        public Signal OnCollectButtonShownSignal => BackingOnCollectButtonShownSignal;

        public Signal OnRewardCollectedSignal => BackingOnRewardCollectedSignal;

        public Signal OnAllRewardsCollectedSignal => BackingOnAllRewardsCollectedSignal;

        public void StartPresentation(Action onComplete)
        {
            OnComplete = onComplete;
            // Any type other than these three sets up no tween and dispatches nothing, so no
            // completion signal follows.
            switch (Presentation.Type)
            {
                // For a completed quest the all-collected signal waits until the player collects,
                // so the end of the tween only reveals the collect button.
                case QuestRollupQuestPresentationType.Completed:
                    LTDescr tween = StartProgressTween();
                    tween.onComplete = ShowCollectButton;
                    break;
                // A progressed quest has nothing to collect, so the end of the tween leads
                // straight to the all-collected signal.
                case QuestRollupQuestPresentationType.Progressed:
                    LTDescr tween2 = StartProgressTween();
                    tween2.onComplete = DispatchAllRewardsCollectedSignal;
                    break;
                // A new quest has no progress to animate, so it completes immediately without
                // creating a tween.
                case QuestRollupQuestPresentationType.NewQuest:
                    DispatchAllRewardsCollectedSignal();
                    break;
            }
        }

        private void DispatchAllRewardsCollectedSignal()
        {
            OnAllRewardsCollectedSignal.Dispatch();
        }

        public void FinishCollectingRewards()
        {
            OnComplete.Invoke();
        }

        public void CleanUp()
        {
            // A descriptor whose uniqueId no longer equals the key it was stored under is not
            // cancelled, so a descriptor now running a different tween is left alone.
            foreach (int key in ActiveTweens.Keys)
            {
                LTDescr tween = ActiveTweens[key];
                if (tween.uniqueId == key)
                {
                    tween.cancel();
                }
            }
            // Clearing after the loop rather than removing inside it avoids changing the
            // dictionary while its keys are being enumerated.
            ActiveTweens.Clear();
        }

        /// <summary>
        /// Tweens a value from InitialProgress to FinalProgress over ProgressTweenTime and passes
        /// each step, with the quest Goal as total, to the hero progress bar. For example, 3 to 5
        /// with a goal of 10 sweeps the bar from 3/10 to 5/10. The tween is returned so
        /// StartPresentation can attach what happens when it ends.
        /// </summary>
        private LTDescr StartProgressTween()
        {
            int total = Presentation.PanelData.Goal;
            int initialProgress = Presentation.InitialProgress;
            int finalProgress = Presentation.FinalProgress;

            LTDescr tween = TweenFactory.GetInstance().Value(HeroQuestPanelProgressView.gameObject,
                newValue => { HeroQuestPanelProgressView.StepInfoView.HeroesProgressBar.SetProgress(newValue, total); },
                initialProgress, finalProgress, ProgressTweenTime);
            tween.tweenType = ProgressTweenType;

            TrackTween(tween);

            // Fires as the animation begins, not when it ends, so listeners can react alongside
            // the bar.
            OnProgressAnimationStarted.Dispatch(Presentation);
            return tween;
        }

        /// <summary>
        /// Runs only at the end of a Completed quest's tween. It makes the reward group collectable
        /// and then announces that the button is visible.
        /// </summary>
        private void ShowCollectButton()
        {
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.SetCollectable(true);
            OnCollectButtonShownSignal.Dispatch();
        }

        public void StartCollectingRewards()
        {
            CollectRewards();
        }

        /// <summary>
        /// The reward group is made uncollectable and hidden before the utility takes over. The
        /// icon views and panel transform are passed as the sources it animates from. The
        /// controller's reward and all-collected dispatches are passed as its callbacks.
        /// </summary>
        private void CollectRewards()
        {
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.SetCollectable(false);
            HeroQuestPanelProgressView.StepInfoView.RewardGroupView.gameObject.SetActive(false);
            RewardTweenUtil.CollectRewards(new QuestRewardTweenTweenUtil.RewardCollectionArgs
            {
                QuestPanelConfig = QuestPanelConfig,
                ParentViewWithCanvas = ParentView,
                DataArgs = Presentation.PanelData,
                DelayBetweenMultipleRewards = CollectDelayBetweenMultipleRewards,
                FadeTime = CollectFadeTime,
                TweenTime = CollectTweenTime,
                TweenType = CollectTweenType,
                RewardsIconViewList = HeroQuestPanelProgressView.StepInfoView.RewardGroupView.RewardIconViews,
                OnRewardCollectedAction = OnRewardCollectedSignal.Dispatch,
                OnRewardAllCollectedAction = DispatchAllRewardsCollectedSignal,
                RewardPanelTransform = HeroQuestPanelProgressView.StepInfoView.RewardGroupView.transform,
            });
        }

        /// <summary>
        /// The id is registered both as the dictionary key and as the completion parameter, so the
        /// callback can remove the matching entry.
        /// </summary>
        private void TrackTween(LTDescr tween)
        {
            int id = tween.uniqueId;
            ActiveTweens[id] = tween;
            tween.setOnComplete((tweenCallbackObj) => OnTrackedTweenCompleted(tweenCallbackObj), id);
        }

        private void OnTrackedTweenCompleted(object tweenCallbackObj)
        {
            // The parameter is the boxed int that TrackTween registered, so unboxing gives back
            // the dictionary key.
            int id = (int)tweenCallbackObj;
            ActiveTweens.Remove(id);
        }
    }
}
