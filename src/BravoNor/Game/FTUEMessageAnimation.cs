/*
 * Shows a tutorial message for the effect queue. Starting builds the view from Config, starts
 * listening to the dismisser, reports the telemetry event and shows the view, with a delay if one
 * is configured. A dismissal unhooks the listener, cancels any pending delay and hides the view.
 * Completion comes when the view is hidden, and then destroys its game object. Cancelling swaps in
 * a null dismisser.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Core.Data;
using BravoNor.Progression;
using UnityEngine;

namespace BravoNor.Game
{
    public class FTUEMessageAnimation : EffectAnimation
    {
        [Inject] public FTUEMessageViewFactory ViewFactory { private get; set; }
        [Inject] public ObjectLifecycleManager DestroyerOfObjects { private get; set; }
        [Inject] public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        public MessageEventConfig Config;
        public GameEventDismisser Dismisser;

        private bool IsComplete = false;
        private FTUEMessageView View;

        public override bool IsCompleted()
        {
            return IsComplete;
        }

        public override bool CanYield()
        {
            // Reports yieldable only when the config does not require tapping through, regardless
            // of whether the message is done.
            return !Config.MustTapThrough;
        }

        protected override void OnStarted()
        {
            View = ViewFactory.CreateView(Config);
            // Listening starts before the view is shown, so a dismissal during the show delay
            // cancels it through CancelDelay.
            SetupInputHandler();
            StartAnimation();
        }

        private void StartAnimation()
        {
            // NoEventsCompleted marks a message with no telemetry event, so nothing is reported.
            if (View.TelemetryEvent != CopernicusFunnelEventsVersionThree.NoEventsCompleted)
            {
                FunnelProgressTracker.CompleteEvent(View.TelemetryEvent);
            }
            ShowView();
          }
    
        private void ShowView()
        {
            if (HasDelay())
            {
                View.Show(Config.Delay);
            }
            else
            {
                View.Show();
            }
        }

        private bool HasDelay()
        {
            // Mathf.Approximately treats tiny float delays such as 0.0000001 as zero, and shows
            // the view without a delay.
            return !Mathf.Approximately(Config.Delay, 0);
        }

        private void SetupInputHandler()
        {
            Dismisser.DismissSignal.AddListener(HandleDismissal);
            Dismisser.StartWaitingForDismissal();
        }

        private void HandleDismissal()
        {
            Dismisser.DismissSignal.RemoveListener(HandleDismissal);
            Dismisser.StopWaitingForDismissal();
            View.CancelDelay();
            HideView();
        }

        private void HideView()
        {
            // An already hidden view completes at once instead of waiting on its complete signal.
            if (View.IsHidden())
            {
                HandleViewComplete();
            }
            else
            {
                View.GetCompleteSignal().AddListener(HandleViewComplete);
                View.Hide();
            }
        }

        private void HandleViewComplete()
        {
            IsComplete = true;
            View.GetCompleteSignal().RemoveListener(HandleViewComplete);
            // The view's game object is destroyed before the queue is told of completion.
            DestroyerOfObjects.Destroy(View.GetGameObject());
            CompleteSignal.Dispatch(this);
        }

        protected override void OnCanceled()
        {
            Dismisser.StopWaitingForDismissal();
            // Later dismisser calls go to the null dismisser rather than the shared one.
            Dismisser = new NullGameEventDismisser();
        }
    }
}
