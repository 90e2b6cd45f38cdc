/*
 * Reports a timing step to the injected recorder when the view's Unity Start runs. The view fires
 * StartSignal at most once per instance, and the mediator, subscribed while registered, forwards
 * the view's Step to RecordTimingStep.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.AutomationServer
{
    public class TimingStepView : View
    {
        public TimingStep Step;

        public readonly Signal StartSignal = new Signal();

        /// <summary>
        /// Guards the dispatch, so a second call to Start sends no second signal from the same
        /// instance.
        /// </summary>
        private bool HasStarted;

        protected override void Start()
        {
            base.Start();

            SendStartSignalIfFirstTime();
        }

        private void SendStartSignalIfFirstTime()
        {
            if (!HasStarted)
            {
                HasStarted = true;
                StartSignal.Dispatch();
            }
        }
    }

    public class TimingStepViewMediator : Mediator
    {
        [Inject]
        public TimingStepView View { private get; set; }

        [Inject]
        public AutomationTimeRecorder TimeRecorder { private get; set; }

        public override void OnRegister()
        {
            View.StartSignal.AddListener(HandleViewStarted);
        }

        /// <summary>
        /// Unsubscribing on remove means a dispatch after removal no longer reaches this mediator.
        /// </summary>
        public override void OnRemove()
        {
            View.StartSignal.RemoveListener(HandleViewStarted);
        }

        private void HandleViewStarted()
        {
            TimeRecorder.RecordTimingStep(View.Step);
        }
    }
}
