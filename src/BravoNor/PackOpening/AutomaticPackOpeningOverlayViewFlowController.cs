/*
 * Opens one pack with no player input. After timed delays it spins the pack, opens it, shows the
 * rewards, reveals them all and finally calls the completion callback. Each handler subscribes
 * once to the panel's completion signal before it starts the panel action that fires that signal.
 * The delays run as coroutines on the overlay view, so they stop if that view's object is disabled
 * or destroyed.
 */
using System;
using System.Collections;
using BravoNor.UI;
using UnityEngine;

namespace BravoNor.PackOpening
{
    public class AutomaticPackOpeningOverlayViewFlowController : PackOpeningOverlayViewFlowController
    {
        private readonly PackOpeningOverlayView View;
        private readonly PackOpeningPanelView Panel;
        private readonly Action OnDone;

        public AutomaticPackOpeningOverlayViewFlowController(PackOpeningOverlayView overlayView,
            PackOpeningPanelView panel, Action onDone)
        {
            View = overlayView;
            Panel = panel;
            OnDone = onDone;
        }

        /// <summary>
        /// Yields a WaitForSeconds, so the delay follows scaled game time, then runs the action.
        /// </summary>
        private IEnumerator DelayCoroutine(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);

            action();
        }
        
        public virtual void StartFlow()
        {
            Panel.HidePackCounter();
            // Speeds the panel animations up by the view's bulk-open factor for this automatic
            // run.
            Panel.SetAnimatorRate(View.BulkOpenAnimatorSpeed);

            View.StartCoroutine(DelayCoroutine(View.BulkOpenPackTapDelay, HandleFocusedPanelPackTapped));
        }

        private void HandleFocusedPanelPackTapped()
        {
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
            Panel.ShowRewards();
            Panel.SetRewardsInteractive(true);

            View.StartCoroutine(DelayCoroutine(View.BulkOpenRevealAllTapDelay, HandleRevealAllButtonTapped));
        }

        private void HandleRevealAllButtonTapped()
        {
            Panel.AllRewardsRevealedSignal.AddOnce(HandleAllRewardsRevealed);
            Panel.RevealRemainingRewards();
        }

        private void HandleAllRewardsRevealed()
        {
            View.StartCoroutine(DelayCoroutine(View.BulkOpenSeeRewardsDelay, OnDone));
        }
    }
}
