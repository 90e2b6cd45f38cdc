/*
 * Drives an OverlayTutorialView. On registration it starts the message runner with the view's
 * message list, and each ShowCrazyDaveMessageSignal fires the animation triggers for the next
 * event, counted by MessageCounter. When the runner completes, it pops the screen named
 * "Tutorial", dispatches the scrim hole click signal, and then dispatches the request's dismissal
 * signal if there is one. OnRemove detaches both listeners.
 */
using strange.extensions.mediation.impl;
using BravoNor.Common;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// Dispatched each time an overlay tutorial starts.
    /// </summary>
    public class TutorialOverlayedSignal : strange.extensions.signal.impl.Signal {}

    public class OverlayTutorialViewMediator : Mediator
    {
        [Inject]
        public OverlayTutorialView View { private get; set; }

        [Inject]
        public CrazyDaveMessageRunner CrazyDaveMessageRunner { private get; set; }

        [Inject]
        public ShowCrazyDaveMessageSignal ShowCrazyDaveMessageSignal{ private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public TutorialOverlayedSignal TutorialOverlayedSignal { private get; set; }

        [Inject]
        public ScrimHoleInvokeObjectClickActionSignal ScrimHoleInvokeObjectClickActionSignal { private get; set; }

        /// <summary>
        /// Index of the next EventList entry to animate; it assumes messages arrive in list order.
        /// </summary>
        private int MessageCounter;

        public override void OnRegister()
        {
            CrazyDaveMessageRunner.Start(View.GetMessageList());

            ShowCrazyDaveMessageSignal.AddListener(OnNewMessage);
            CrazyDaveMessageRunner.CompleteSignal.AddListener(OnComplete);
            StartTutorial();
        }

        public override void OnRemove()
        {
            ShowCrazyDaveMessageSignal.RemoveListener(OnNewMessage);
            CrazyDaveMessageRunner.CompleteSignal.RemoveListener(OnComplete);
        }

        private void StartTutorial()
        {
            TutorialOverlayedSignal.Dispatch();
            MessageCounter = 0;
            View.TutorialAnimator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        private void OnComplete()
        {
            // Matches the name that ShowTutorialCommand gives the overlay screen.
            ScreenLoader.PopScreenByName("Tutorial");
            ScrimHoleInvokeObjectClickActionSignal.Dispatch();
            // Null when the request carried no dismissal signal, as with requests from
            // TutorialManager.ManuallyRunTutorialsFromScreen and TutorialTriggerCommand.
            if (View.TutorialDismissedSignal != null)
            {
                View.TutorialDismissedSignal.Dispatch();
            }
        }

        private void OnNewMessage(string message)
        {
            // The first message fires event 0's triggers and the second fires event 1's; extra
            // messages past EventList are ignored by the view.
            View.TriggerAnimations(MessageCounter);
            MessageCounter++;
        }

    }
}
