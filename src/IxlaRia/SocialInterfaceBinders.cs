/*
 * Registers the social signals that game code and IxlaRiaClientDispatcher share as singletons, and
 * maps seven social signals to commands through BinderHelper's sequenced binding, where each
 * command runs after its LogCommand. The presence metadata signal and the inbox done and claimed
 * signals appear in both methods, so they are injectable and also trigger commands. The
 * pass-to-game inbox signal is only bound for injection.
 */
namespace IxlaRia
{
    // Social Game Signals 
    public class SocialInterfaceBinders : BinderHelper
    {
        public override void BindInjections()
        {
            // Challenge
            BindTypeToSingleton<SocialChallengeAllowClientOverrideSignal>();
            // Also injected into IxlaRiaClientDispatcher, which listens to these signals.
            BindTypeToSingleton<SocialChallengeAllowClientOpponentDenialSignal>();
            // The dispatcher forwards this signal's FriendRecord and string callback to the
            // interface.
            BindTypeToSingleton<SocialChallengeGetClientOpponentDenialReasonSignal>();

            // Presence
            BindTypeToSingleton<SocialPresenceSetCustomMetadataSignal>();

            // Inbox
            BindTypeToSingleton<SocialInboxActionPassToGameSignal>();
            // Both of these inbox signals also run commands in BindCommands below.
            BindTypeToSingleton<SocialInboxActionGameDoneSignal>();
            BindTypeToSingleton<SocialInboxActionGameClaimedSignal>();

            // Friends
            BindTypeToSingleton<SocialFriendInfoCacheChangedSignal>();

            // Secondary Authenticator
            BindTypeToSingleton<SocialSecondaryAuthenticatorStatusEventSignal>();

            // IdentityReconciliation
            BindTypeToSingleton<SocialIdentityConflictStatusChangedSignal>();

            // Listened to by IxlaRiaClientDispatcher for soft restarts.
            BindTypeToSingleton<SocialTriggerGameToSoftRestartSignal>();
        }

        public override void BindMediators() {}

        /// <summary>
        /// All seven bindings use the overload without a feature flag, so none of them can be
        /// disabled here.
        /// </summary>
        public override void BindCommands()
        {
            // The SocialStartConfig payload picks enabled or disabled setup inside
            // SocialStartCommand.
            BindSignalToCommand<SocialStartSignal, SocialStartCommand>();
            BindSignalToCommand<SocialStartIdentityFlowOfflineSignal, SocialStartIdentityFlowOfflineCommand>();
            BindSignalToCommand<SocialPresenceSetCustomMetadataSignal, SocialPresenceSetCustomMetadataCommand>();
            BindSignalToCommand<SocialInboxActionGameDoneSignal, SocialInboxActionGameDoneCommand>();
            BindSignalToCommand<SocialInboxActionGameClaimedSignal, SocialInboxActionGameClaimedCommand>();
            BindSignalToCommand<SocialGamePlayerAgeChangedSignal, SocialGamePlayerAgeChangedCommand>();
            // Sets the config's soft-restart flag; SocialTriggerGameToSoftRestartSignal, bound
            // above, is a separate signal that goes to the interface.
            BindSignalToCommand<SocialSoftRestartStartedSignal, SocialSoftRestartStartedCommand>();
        }
    }
}
