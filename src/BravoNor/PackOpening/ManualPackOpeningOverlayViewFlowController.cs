/*
 * Drives one pack opening step by step on player taps: spin, open, tap rewards or press
 * reveal-all, collect, then call the completion callback. Each stage sets an overlay animator
 * trigger. It also subscribes once to the next panel or view signal before it starts the panel
 * action that fires that signal.
 */
using System;

namespace BravoNor.PackOpening
{
    public class ManualPackOpeningOverlayViewFlowController : PackOpeningOverlayViewFlowController
    {
        private readonly PackOpeningOverlayView View;
        private readonly PackOpeningPanelView Panel;
        private readonly Action OnDone;

        public ManualPackOpeningOverlayViewFlowController(PackOpeningOverlayView overlayView,
            PackOpeningPanelView panel, Action onDone)
        {
            View = overlayView;
            Panel = panel;
            OnDone = onDone;
        }

        public virtual void StartFlow()
        {
            View.OverlayAnimator.SetTrigger("OpenPack");

            Panel.HidePackCounter();

            Panel.SpinAnimCompleteSignal.AddOnce(HandleSpinComplete);
            Panel.SpinPack();
        }

        private void HandleSpinComplete()
        {
            Panel.PackOpenedSignal.AddOnce(HandleFocusedPanelPackOpened);
            Panel.OpenPack();
        }

        private void HandleFocusedPanelPackOpened()
        {
            // Unlike the other subscriptions, this is a lasting listener. It is removed by
            // whichever comes first: the reveal-all tap or the player tapping every reward.
            View.RevealAllTappedSignal.AddListener(HandleRevealAllButtonTapped);

            View.OverlayAnimator.SetTrigger("PromptToTapRewards");
            Panel.AllRewardsTappedSignal.AddOnce(HandleAllRewardsTapped);
            // Both subscriptions are made before ShowRewards. The collect prompt appears only
            // after the panel reports that all rewards are revealed.
            Panel.AllRewardsRevealedSignal.AddOnce(HandleAllRewardsRevealed);
            Panel.ShowRewards();
            Panel.SetRewardsInteractive(true);
        }

        private void HandleRevealAllButtonTapped()
        {
            View.RevealAllTappedSignal.RemoveListener(HandleRevealAllButtonTapped);

            Panel.RevealRemainingRewards();
        }

        private void HandleAllRewardsTapped()
        {
            View.RevealAllTappedSignal.RemoveListener(HandleRevealAllButtonTapped);

            View.OverlayAnimator.SetTrigger("AllRewardsTapped");
        }

        private void HandleAllRewardsRevealed()
        {
            View.CollectRewardsTappedSignal.AddOnce(HandleCollectRewardsTapped);
            View.OverlayAnimator.SetTrigger("PromptToCollectRewards");
        }

        private void HandleCollectRewardsTapped()
        {
            View.OverlayAnimator.SetTrigger("CollectRewards");
            Panel.RewardsCollectedSignal.AddOnce(HandleRewardsCollected);
            Panel.CollectRewards();
        }

        private void HandleRewardsCollected()
        {
            // Invoke throws if the flow was built with a null callback.
            OnDone.Invoke();
        }
    }
}
