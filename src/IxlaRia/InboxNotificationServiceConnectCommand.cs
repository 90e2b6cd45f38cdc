/*
 * Connects the inbox notification service once the Nexus layer is ready. If Nexus is not ready, it
 * listens once for NimbleNexusReadySignal and then passes the retry to BootstrapController. If
 * Nexus is ready, it stays alive through Retain until the connect callback. On success the
 * callback notifies the wrapper and dispatches InboxNotificationsConnectedSignal; on failure it
 * also passes the retry to the controller.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxNotificationServiceConnectSignal : Signal
    {
    }

    public class InboxNotificationServiceConnectCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public BootstrapController Controller { private get; set; }

        [Inject]
        public InboxNotificationsConnectedSignal InboxNotificationsConnectedSignal { private get; set; }

        [Inject]
        public NimbleInboxNotificationService NimbleInboxNotificationService { private get; set; }

        [Inject]
        public NimbleNexusReadySignal NimbleNexusReadySignal { private get; set; }

        public override void Execute()
        {
            if (IxlaRiaWrapper.NimbleNexus.IsReady)
            {
                // Retain keeps the command alive after Execute returns, because the callback
                // arrives later; the Release in the callback balances it.
                this.Retain();
                NimbleInboxNotificationService.Connect(InboxNotificationsConnectionCallback);
            }
            else
            {
                // AddOnce drops the listener after it fires. When Nexus becomes ready, the
                // controller is asked to retry instead of this command connecting directly.
                NimbleNexusReadySignal.AddOnce(RetrySetup);
            }
        }

        private void InboxNotificationsConnectionCallback(NimbleBridge_Error response)
        {
            // Released before branching, so both the success and failure paths end the command.
            this.Release();

            if (NimbleErrorUtilities.IsSuccess(response))
            {
                IxlaRiaWrapper.OnInboxNotificationServiceConnected();
                InboxNotificationsConnectedSignal.Dispatch();
            }
            else
            {
                RetrySetup();
            }
        }

        private void RetrySetup()
        {
            Controller.RetrySetupInboxNotificationService();
        }
    }
}
