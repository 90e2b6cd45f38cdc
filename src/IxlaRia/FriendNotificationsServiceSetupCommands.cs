/*
 * Connects to the friends notification service through the wrapper and turns the callback's status
 * into one of two signals: connected on success, setup-failed on any other status. The setup
 * command stays retained until its callback has run. The retry command asks the wrapper to
 * reconnect and reports through the same two signals, so each failed attempt dispatches the
 * failure signal again. The failed command hands the retry to the bootstrap controller.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Connects to the friends notification service; success and failure are announced, and a
    /// failure leads to a delayed retry.
    /// </summary>
    public class FriendNotificationsServiceSetupCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        [Inject]
        public FriendNotificationsConnectedSignal FriendNotificationsConnected { get; set; }

        [Inject]
        public SetupFriendNotificationsServiceFailedSignal SetupFriendNotificationsFailed { get; set; }

        public override void Execute()
        {
            // Retain keeps the command alive past Execute so the asynchronous callback still has
            // its injected signals; the matching Release is at the end of the callback.
            Retain();
            IxlaRiaWrapper.ConnectToFriendsNotificationService(ConnectionCallback);
        }

        public void ConnectionCallback(NimbleCommands.NimbleCommandStatus status)
        {
            // Any status other than Success counts as a failure.
            if (status == NimbleCommands.NimbleCommandStatus.Success)
            {
                FriendNotificationsConnected.Dispatch();
            }
            else
            {
                SetupFriendNotificationsFailed.Dispatch();
            }
            // Release runs after either dispatch, ending the command.
            Release();
        }
    }

    public class FriendNotificationsServiceSetupFailedCommand : Command
    {
        [Inject]
        public BootstrapController Controller { get; set; }

        public override void Execute()
        {
            Controller.RetrySetupFriendsNotificationService();
        }
    }

    public class FriendNotificationsServiceSetupRetryCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { get; set; }

        [Inject]
        public FriendNotificationsConnectedSignal FriendNotificationsConnected { get; set; }

        [Inject]
        public SetupFriendNotificationsServiceFailedSignal SetupFriendNotificationsFailed { get; set; }

        public override void Execute()
        {
            // Unlike the setup command, this one is not retained around the call.
            IxlaRiaWrapper.ReconnectToFriendNotificationsService(ConnectionCallback);
        }

        public void ConnectionCallback(NimbleCommands.NimbleCommandStatus status)
        {
            if (status == NimbleCommands.NimbleCommandStatus.Success)
            {
                FriendNotificationsConnected.Dispatch();
            }
            else
            {
                SetupFriendNotificationsFailed.Dispatch();
            }
        }
    }
}
