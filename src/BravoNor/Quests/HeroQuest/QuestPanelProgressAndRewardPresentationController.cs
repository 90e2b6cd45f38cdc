/*
 * Declares how a quest panel presents progress and rewards. Callers start it with a completion
 * callback and drive reward collection with start and finish calls, while signals report each
 * stage.
 */
using System;
using BravoNor.Engine;
using strange.extensions.signal.impl;

namespace BravoNor.Quests.HeroQuest
{
    public interface QuestPanelProgressAndRewardPresentationController
    {
        void StartPresentation( Action onComplete );
        Signal<QuestRollupQuestPresentation> OnProgressAnimationStarted { get; }
        Signal OnCollectButtonShownSignal { get; }
        void StartCollectingRewards();
        Signal OnRewardCollectedSignal { get; }
        Signal OnAllRewardsCollectedSignal { get; }
        void FinishCollectingRewards();
        void CleanUp();
    }
}
