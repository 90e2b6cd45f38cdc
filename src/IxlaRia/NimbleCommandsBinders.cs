/*
 * Maps each signal to the command class that handles it, so dispatching a signal makes the Strange
 * command binder create and execute its paired command. Only commands are bound here; the
 * injection and mediator hooks are left empty. The signals fall into these groups: connection,
 * persona, presence, messaging, challenge, invitation, inbox, friend, friend notification and
 * Facebook. Each signal maps to exactly one command type.
 */
using NimbleCommands;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class NimbleCommandsBinders : BinderHelper
    {
        public override void BindInjections()
        {
        }

        public override void BindMediators()
        {
        }

        public override void BindCommands()
        {
            // Strange injects a signal's dispatched arguments into its command by type. For a
            // Signal<NimbleCommandDelegate>, the delegate passed to Dispatch becomes the command's
            // NimbleCommandDelegate.
            BindSignalToCommand<NimbleConnectAnonymousSignal, NimbleConnectAnonymousCommand>();

            BindSignalToCommand<NimblePersonaSetDisplayNameSignal, NimblePersonaSetDisplayNameCommand>();

            // Connect and reconnect are separate signals with separate commands, so each can be
            // dispatched on its own.
            BindSignalToCommand<NimblePresenceServiceConnectSignal, NimblePresenceServiceConnectCommand>();
            BindSignalToCommand<NimblePresenceServiceReconnectSignal, NimblePresenceServiceReconnectCommand>();
            BindSignalToCommand<NimblePresenceServiceBroadcastSignal, NimblePresenceServiceBroadcastCommand>();

            BindSignalToCommand<NimbleMessageSystemSendSignal, NimbleMessageSystemSendCommand>();
            BindSignalToCommand<NimbleMessageChatSendSignal, NimbleMessageChatSendCommand>();

            // The challenge replies (accept, decline, auto-decline and incompatible-decline) each
            // have their own signal/command pair rather than sharing one command.
            BindSignalToCommand<NimbleChallengeInviteSendSignal, NimbleChallengeInviteSendCommand>();
            BindSignalToCommand<NimbleChallengeAcceptSendSignal, NimbleChallengeAcceptSendCommand>();
            BindSignalToCommand<NimbleChallengeDeclineSendSignal, NimbleChallengeDeclineSendCommand>();
            BindSignalToCommand<NimbleChallengeAutoDeclineSendSignal, NimbleChallengeAutoDeclineSendCommand>();
            BindSignalToCommand<NimbleChallengeIncompatibleDeclineSendSignal, NimbleChallengeIncompatibleDeclineSendCommand>();

            BindSignalToCommand<NimbleInvitationAcceptSignal, NimbleInvitationAcceptCommand>();
            BindSignalToCommand<NimbleInvitationDeclineSignal, NimbleInvitationDeclineCommand>();
            BindSignalToCommand<NimbleInvitationUpdateDatabaseSignal, NimbleInvitationUpdateDatabaseCommand>();

            BindSignalToCommand<NimbleInboxFetchMessagesSignal, NimbleInboxFetchMessagesCommand>();
            BindSignalToCommand<NimbleInboxDeleteMessageSignal, NimbleInboxDeleteMessageCommand>();
            BindSignalToCommand<NimbleInboxClearMessagesSignal, NimbleInboxClearMessagesCommand>();

            BindSignalToCommand<NimbleFriendDeleteSignal, NimbleFriendDeleteCommand>();
            BindSignalToCommand<NimbleFriendAddSignal, NimbleFriendAddCommand>();
            BindSignalToCommand<NimbleFriendFetchAndSubscribeToPresenceSignal, NimbleFriendFetchAndSubscribeToPresenceCommand>();
            BindSignalToCommand<NimbleFriendPresenceResubscribeSignal, NimbleFriendPresenceResubscribeCommand>();

            // These two names are spelled differently, with "Notificiation" in one and
            // "Notification" in the other; any reference to them must use them exactly as written.
            BindSignalToCommand<NimbleFriendNotificiationServiceConnectSignal, NimbleFriendNotificiationServiceConnectCommand>();
            BindSignalToCommand<NimbleFriendNotificationServiceReconnectSignal, NimbleFriendNotificationServiceReconnectCommand>();

            BindSignalToCommand<NimbleFacebookLoginSignal, NimbleFacebookLoginCommand>();
            BindSignalToCommand<NimbleFacebookLogoutSignal, NimbleFacebookLogoutCommand>();
            BindSignalToCommand<NimbleFacebookRequestFriendsInfoSignal, NimbleFacebookRequestFriendsInfoCommand>();
            // The cheat menu's "Load Personas while Nexus Auth" entry dispatches this signal, and
            // that dispatch reaches CheatTestFBFriendsCommand through this binding.
            BindSignalToCommand<CheatTestFBFriendsSignal, CheatTestFBFriendsCommand>();
            BindSignalToCommand<NimbleFacebookRequestUserInfoSignal, NimbleFacebookRequestUserInfoCommand>();
        }
    }
}
