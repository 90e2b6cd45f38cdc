/*
 * A badge view and its mediator. The view shows a count, hides the badge object at zero and
 * forwards taps as a signal. The mediator sets the count to 1 when the inbox state reports unseen
 * messages and to 0 otherwise, rechecking on each state change and once at registration. A tap
 * marks the inbox seen, sends a UI behavior telemetry event, and clears the badge.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Inbox;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.UI
{
    public class InboxBadgeCounterView : strange.extensions.mediation.impl.View
    {
        public TextMeshProUGUI CounterText;
        public GameObject BadgeObject;
        public readonly Signal OnButtonTappedSignal = new Signal();

        public void OnButtonTapped()
        {
            OnButtonTappedSignal.Dispatch();
        }

        /// <summary>
        /// The text is written even for zero; only the badge object is hidden. Missing references
        /// are skipped.
        /// </summary>
        public void SetCount(int count)
        {
            if (CounterText != null)
                CounterText.text = count.ToString();

            if (BadgeObject != null)
                BadgeObject.SetActive(count > 0);
        }
    }

    public class InboxBadgeCounterViewMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject]
        public ReportUIBehaviorTelemetrySignal ReportUIBehaviorTelemetrySignal { private get; set; }
        [Inject]
        public InboxBadgeCounterView View { private get; set; }
        [Inject]
        public InboxState InboxState { private get; set; }

        public override void OnRegister()
        {
            View.OnButtonTappedSignal.AddListener(HandleButtonTapped);
            InboxState.OnStateChanged.AddListener(HandleInboxStateChanged);
            // Initial sync, so the badge matches the inbox before any change event arrives.
            HandleInboxStateChanged();
        }

        public override void OnRemove()
        {
            View.OnButtonTappedSignal.RemoveListener(HandleButtonTapped);
            InboxState.OnStateChanged.RemoveListener(HandleInboxStateChanged);
        }

        private void HandleButtonTapped()
        {
            InboxState.SetInboxSeen();
            ReportToCopernicus();
            View.SetCount(0);
        }

        private void ReportToCopernicus()
        {
            var currentImageVersion = InboxState.GetCurrentVersion();
            // With no current version the subtype becomes a fixed placeholder string; TimeEngaged
            // is always sent as 0.
            var uiEvent = new CopernicusUIBehaviorEvent
            {
                EntrySource = UIBehaviorEntrySource.LandingScreen,
                Subtype = currentImageVersion.HasValue ? currentImageVersion.Value.ToString() : "<client missing inbox prefab>",
                TimeEngaged = 0,
                Type = UIBehaviorType.Inbox,
            };

            ReportUIBehaviorTelemetrySignal.Dispatch(uiEvent);
        }

        private void HandleInboxStateChanged()
        {
            // The badge is binary: it shows 1 for any number of unseen messages, never the actual
            // count.
            View.SetCount(
                InboxState.HasUnseenMessages()
                    ? 1
                    : 0
                    );
        }
    }
}
