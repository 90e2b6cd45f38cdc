/*
 * Declares the friends feature's signal types and a binder that registers its shared singletons
 * and wires signals to commands. Signals without a type argument carry no payload, while the
 * generic ones hand listeners a FriendRecord, a string, an int or a NimblePresenceMessage.
 * FriendRecord dispatches two of them itself: the chat-channel signal from its ChatChannel setter,
 * and the presence signal from SetPresenceStatus, which uses the instances injected into
 * FriendRecordFactory. Bindings are split into injections, mediators (none here) and commands
 * gated by one config flag.
 */
using strange.extensions.command.impl;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class FetchAllFriendsAndInvitesSignal : Signal
    {
    }

    public class OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal : Signal
    {
    }

    public class OnNumberOfInvitesChangedSignal : Signal<int>
    {
    }

    /// <summary>
    /// The FriendRecord.ChatChannel setter dispatches this with the record whenever a non-null
    /// channel is assigned. No command is bound to it in this binder.
    /// </summary>
    public class OnFriendChatChannelAdded : Signal<FriendRecord>
    {
    }

    public class OnFriendInviteReceivedSignal : Signal<FriendRecord>
    {
    }

    public class OnFriendAcceptedInviteSignal : Signal<FriendRecord>
    {
    }

    public class FetchInboundInvitationsSignal : Signal
    {
    }
    
    public class AcceptFriendInviteSignal : Signal<string>
    {
    }

    public class DeclineFriendInviteSignal : Signal<string>
    {
    }

    public class ChatWithFriendSignal : Signal<FriendRecord>
    {
    }

    /// <summary>
    /// Used in two ways: each FriendRecord creates its own instance with new for per-friend
    /// listeners, and the injected instance held by FriendRecordFactory is the one
    /// SetPresenceStatus dispatches as the global signal.
    /// </summary>
    public class OnFriendPresenceUpdatedSignal : Signal<FriendRecord>
    {
    }

    public class OnFriendPresenceReceivedSignal : Signal<NimblePresenceMessage>
    {
    }

    /// <summary>
    /// These three payload-free signals are registered through BindTypeToSingleton below, and no
    /// command is bound to them here.
    /// </summary>
    public class OnInvitesFetchedSignal : Signal { }

    public class OnAnonymousFriendsFetchedSignal : Signal { }

    public class OnFacebookFriendsFetchedSignal : Signal { }

    /// <summary>
    /// Registers the friends feature's singletons and signal-to-command bindings with StrangeIoC.
    /// </summary>
    public class FriendsBinder : BinderHelper
    {
        /// <summary>
        /// Only registers types. None of the signals listed here is paired with a command in
        /// BindCommands.
        /// </summary>
        public override void BindInjections()
        {
            BindTypeToSingleton<OnNumberOfInvitesChangedSignal>();
            BindTypeToSingleton<FriendWentOfflineSignal>();
            BindTypeToSingleton<FriendAddInvitationSignal>();
            BindTypeToSingleton<FriendInviteAcceptedNotificationSignal>();
            BindTypeToSingleton<FriendInviteDeclinedNotificationSignal>();
            BindTypeToSingleton<ForceUpdateFriendsAndInvitations>();
            BindTypeToSingleton<OnSuccessfullyAddedFriendsAndInvitesToDatabaseSignal>();
            BindTypeToSingleton<OnInvitesFetchedSignal>();
            BindTypeToSingleton<OnAnonymousFriendsFetchedSignal>();
            BindTypeToSingleton<OnFacebookFriendsFetchedSignal>();
            BindTypeToSingleton<OnUnreadMessageCountChangedNotificationSignal>();

            // One factory instance is shared so every record dispatches on the same global
            // signals.
            BindTypeToSingleton<IFriendRecordFactory, FriendRecordFactory>();
        }

        /// <summary>
        /// Intentionally binds no mediators for this feature.
        /// </summary>
        public override void BindMediators()
        
        {
           
        }

        /// <summary>
        /// Twelve signal-to-command pairs are bound in this method.
        /// </summary>
        public override void BindCommands()
        {
            // Read once at binding time; changing the config value afterwards does not rebind
            // these commands.
            bool enableFriendsService = IxlaRiaConfig.Instance.GetBool(GeneralConfigKey.EnableFriendsService);
            // Each command is bound with the same flag, so the whole friends command set is either
            // active or inactive together.
            BindSignalToCommand<FriendRemoveSignal, FriendRemoveCommand>(enableFriendsService);
            BindSignalToCommand<FriendsFetchInvitesSignal, FriendsFetchInvitesCommand>(enableFriendsService);
            BindSignalToCommand<OnFriendInviteReceivedSignal, FriendInviteReceivedCommand>(enableFriendsService);
            BindSignalToCommand<OnFriendAcceptedInviteSignal, FriendInviteAcceptedCommand>(enableFriendsService);
            BindSignalToCommand<FriendPlayerAcceptInviteSignal, FriendPlayerAcceptInviteCommand>(enableFriendsService);
            BindSignalToCommand<FriendPlayerDeclineInviteSignal, FriendPlayerDeclineInviteCommand>(enableFriendsService);
            BindSignalToCommand<FriendsFetchWithPresenceSubscribeSignal, FriendsFetchWithPresenceSubscribeCommand>(enableFriendsService);
            BindSignalToCommand<OnFriendPresenceUpdatedSignal, FriendPresenceUpdatedCommand>(enableFriendsService);
            // The received signal carries the raw NimblePresenceMessage. The updated signal on the
            // line above carries the FriendRecord, which SetPresenceStatus dispatches only after
            // storing the new presence.
            BindSignalToCommand<OnFriendPresenceReceivedSignal, FriendPresenceReceivedCommand>(enableFriendsService);
            BindSignalToCommand<FriendCameOnlineSignal, SubscribeToChannelOnFriendOnlineCommand>(enableFriendsService);
            BindSignalToCommand<FriendInfoCacheUpdateFriendInfoSignal, FriendInfoCacheUpdateFriendInfoCommand>(enableFriendsService);
            BindSignalToCommand<OnFriendsCachedInformationFetchedSignal, OnFriendsCachedInformationFetchedCommand>(enableFriendsService);
        }
    }
}
