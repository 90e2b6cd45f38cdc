/*
 * Turns narrative screen signals into comic telemetry events and routes the back button to the
 * view. Listeners are added in OnRegister and removed in OnRemove, so each pair must match.
 */
using System;
using BravoNor.CopernicusEvents;
using strange.extensions.mediation.impl;

namespace BravoNor.Common
{
    public class NarrativeScreenViewMediator : Mediator
    {
        private const string SHOWN_SUBTYPE = "ComicShown";
        private const string TAP_TO_SKIP_SUBTYPE = "TapToSkip";

        [Inject]
        public NarrativeScreenView View { private get; set; }

        [Inject]
        public ReportUIBehaviorTelemetrySignal TelemetrySignal { private get; set; }

        [Inject]
        public BackButtonSignal BackButtonSignal { private get; set; }

        public override void OnRegister()
        {
            View.StartSignal.AddListener(HandleStarted);
            View.TapToSkipSignal.AddListener(HandleTappedToSkip);
            BackButtonSignal.AddListener(HandleBackButton);
        }

        public override void OnRemove()
        {
            View.StartSignal.RemoveListener(HandleStarted);
            View.TapToSkipSignal.RemoveListener(HandleTappedToSkip);
            BackButtonSignal.RemoveListener(HandleBackButton);
        }

        private void HandleStarted()
        {
            this.SendMetric(SHOWN_SUBTYPE);
        }

        private void HandleTappedToSkip()
        {
            this.SendMetric(TAP_TO_SKIP_SUBTYPE);
        }
        
        private void HandleBackButton()
        {
            // A back press is treated like a tap on the screen, passing no sender and empty event
            // args.
            View.HandleTapped(null, EventArgs.Empty);
        }

        /// <summary>
        /// Builds one Comic UI behavior event with the given subtype, such as the shown or
        /// tap-to-skip subtype, and dispatches it on the telemetry signal.
        /// </summary>
        private void SendMetric(string type)
        {
            CopernicusUIBehaviorEvent eventBuilder =
                new CopernicusUIBehaviorEvent()
                {
                   Type = UIBehaviorType.Comic,
                   Subtype = type,
                };

            TelemetrySignal.Dispatch(eventBuilder);
        }
    }
}
