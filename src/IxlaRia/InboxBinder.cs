/*
 * Registers the inbox parts with the injection framework. Both inbox interfaces resolve to
 * NimbleInboxWrapper, two signals become shared singletons, and each inbox signal is bound to the
 * command that handles it. For example, dispatching InboxFetchMessagesSignal runs
 * InboxFetchMessagesCommand.
 */
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class InboxBinder : BinderHelper
    {
        public override void BindInjections()
        {
            injectionBinder.Bind<NimbleInbox>().To<NimbleInboxWrapper>();
            injectionBinder.Bind<NimbleInboxNotificationService>().To<NimbleInboxWrapper>();

            // A singleton, so the connect command and any listeners share one signal instance.
            BindTypeToSingleton<InboxNotificationsConnectedSignal>();
            BindTypeToSingleton<RetrySetupInboxNotificationsSignal>();
        }

        public override void BindCommands()
        {
            BindSignalToCommand<InboxInitializeSignal, InboxInitializeCommand>();
            BindSignalToCommand<InboxNotificationServiceConnectSignal, InboxNotificationServiceConnectCommand>();

            BindSignalToCommand<InboxFetchMessagesSignal, InboxFetchMessagesCommand>();
            BindSignalToCommand<InboxDeleteMessageSignal, InboxDeleteMessageCommand>();
            BindSignalToCommand<InboxClearInboxMessagesSignal, InboxClearInboxMessagesCommand>();
        }
    }
}
