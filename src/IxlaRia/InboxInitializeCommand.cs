/*
 * Starts the inbox by dispatching the fetch signal and then the notification-connect signal;
 * InboxBinder maps each of these to its own command.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxInitializeSignal : Signal
    {
    }

    public class InboxInitializeCommand : Command
    {
        [Inject]
        public InboxFetchMessagesSignal InboxFetchMessagesSignal { private get; set; }

        [Inject]
        public InboxNotificationServiceConnectSignal InboxNotificationServiceConnectSignal { private get; set; }

        public override void Execute()
        {
            // Neither dispatch waits for the other's result, so fetching and connecting proceed
            // independently.
            InboxFetchMessagesSignal.Dispatch();
            InboxNotificationServiceConnectSignal.Dispatch();
        }
    }
}
