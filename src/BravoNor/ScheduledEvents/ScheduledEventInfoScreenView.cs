/*
 * Holds the info screen's ticket payout and lifetime ticket text setters, and turns a dismiss
 * callback into DismissSignal for its listeners.
 */
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventInfoScreenView : strange.extensions.mediation.impl.View
    {
        public LocalizedTextSetter TicketPayoutText;
        public LocalizedTextSetter LifetimeTicketsText;
        public Signal DismissSignal = new Signal();

        public void OnDismiss()
        {
            DismissSignal.Dispatch();
        }
    }
}
