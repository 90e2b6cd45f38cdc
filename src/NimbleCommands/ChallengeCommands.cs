/*
 * Each challenge message (invite, accept, decline, auto-decline, incompatible decline) has a
 * signal type carrying the injected message data and a NimbleCommandDelegate, plus a command built
 * on NimbleChallengeSendCommand. The base Execute asks the subclass's IsMessageAllowed; on true it
 * hands off to the inherited SendMessage, on false it reports FailChallengeInvalidState through
 * the delegate. Every command reads its ChallengeManager and recipient persona id from the same
 * injected data object, so the permission check and the OnSuccess update act on one manager and
 * one recipient. Invite, accept and decline update that manager on success, while the two
 * automatic declines do not.
 */
using IxlaRia;
using NimbleCommands;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using UnityEngine;

namespace NimbleCommands 
{
    /// <summary>
    /// These are the message type names used for challenge messages, and both ends must agree on
    /// them.
    /// </summary>
    public sealed class NimbleChallengeMessage {
        public static readonly string InviteToBattle = "Invite";
        public static readonly string CancelBattle = "Cancel";
        public static readonly string AcceptBattle = "Accept";
        public static readonly string AutoDeclineBattle = "AutoDecline";
        public static readonly string IncompatibleDeclineBattle = "IncompatibleDecline";
    }
    
    /// <summary>
    /// Base class for challenge sends. The message goes out only if the subclass's state check
    /// passes; otherwise the caller gets FailChallengeInvalidState.
    /// </summary>
    public abstract class NimbleChallengeSendCommand : NimbleMessageSendCommand {
        /// <summary>
        /// Each subclass returns the manager carried inside its own injected data, not a shared
        /// instance, so a null ChallengeData on the data object fails inside IsMessageAllowed.
        /// </summary>
        protected abstract ChallengeManager ChallengeData { get; }

        /// <summary>
        /// True lets the message go out; every override here first sets reason to string.Empty, and
        /// only the invite check can fill it further.
        /// </summary>
        protected abstract bool IsMessageAllowed( out string reason );

        public override void Execute()
        {
            string reason;
            // The reason string is filled in but never forwarded, so the caller only sees the
            // generic failure status.
            if ( IsMessageAllowed( out reason ) )
            {
                // Sending happens only on this branch, so nothing is sent unless the subclass
                // check has passed.
                SendMessage();
            }
            else
            {
                NimbleCommandDelegate( NimbleCommandStatus.FailChallengeInvalidState );
            }
        }
    }

    /// <summary>
    /// The signal's first value is the message data that the matching command receives through its
    /// [Inject] property; the second is the delegate told the outcome.
    /// </summary>
    public class NimbleChallengeInviteSendSignal : Signal< NimbleChallengeInviteData, NimbleCommandDelegate > { }

    public class NimbleChallengeInviteSendCommand : NimbleChallengeSendCommand
    {
        /// <summary>
        /// The setter is public so the injector can assign it, while the getter is protected, so
        /// only the command and its subclasses read the data.
        /// </summary>
        [Inject]
        public NimbleChallengeInviteData ChallengeInviteMessage { protected get; set; }

        protected override NimbleMessageData MessageData
        {
            get { return ChallengeInviteMessage; }
        }

        protected override ChallengeManager ChallengeData
        {
            get { return ChallengeInviteMessage.ChallengeData; }
        }

        protected override bool IsMessageAllowed( out string reason )
        {
            reason = string.Empty;
            // The reason is reset first so it holds a defined value even if CanSendInvite leaves
            // it unchanged.
            return ChallengeData.CanSendInvite( MessageData.GetRecipientPersonaId(), out reason );
        }

        public override void OnSuccess()
        {
            // The manager records the outgoing invite against the recipient id it was sent to.
            ChallengeData.OnInviteSent( MessageData.GetRecipientPersonaId() );
        }
    }

    public class NimbleChallengeAcceptSendSignal : Signal< NimbleChallengeAcceptData, NimbleCommandDelegate > { }

    public class NimbleChallengeAcceptSendCommand : NimbleChallengeSendCommand
    {
        [Inject]
        public NimbleChallengeAcceptData ChallengeAcceptMessage { protected get; set; }

        protected override NimbleMessageData MessageData
        {
            get { return ChallengeAcceptMessage; }
        }

        protected override ChallengeManager ChallengeData
        {
            get { return ChallengeAcceptMessage.ChallengeData; }
        }

        protected override bool IsMessageAllowed( out string reason )
        {
            // Unlike the invite check, this one never fills reason beyond the empty string.
            reason = string.Empty;
            // An accept needs both the manager's per-recipient approval and the current status
            // ChallengeReceived.
            return ChallengeData.CanAcceptChallenge( MessageData.GetRecipientPersonaId() ) && ChallengeData.CurrentStatus == ChallengeStatus.ChallengeReceived;
        }

        public override void OnSuccess()
        {
            ChallengeData.OnInviteAccepted( MessageData.GetRecipientPersonaId() );
        }
    }

    public class NimbleChallengeDeclineSendSignal : Signal< NimbleChallengeDeclineData, NimbleCommandDelegate > { }

    public class NimbleChallengeDeclineSendCommand : NimbleChallengeSendCommand
    {
        [Inject]
        public NimbleChallengeDeclineData ChallengeDeclineMessage { protected get; set; }

        protected override NimbleMessageData MessageData
        {
            get { return ChallengeDeclineMessage; }
        }

        protected override ChallengeManager ChallengeData
        {
            get { return ChallengeDeclineMessage.ChallengeData; }
        }

        protected override bool IsMessageAllowed( out string reason )
        {
            reason = string.Empty;
            // The manager's CanDeclineChallenge runs before the empty-id test, so it also receives
            // a null or empty id; the decline goes out only if both conditions are true.
            return ChallengeData.CanDeclineChallenge(MessageData.GetRecipientPersonaId()) && !string.IsNullOrEmpty( MessageData.GetRecipientPersonaId() );
        }

        public override void OnSuccess()
        {
            // A successful decline reuses the cancel path, passing false as its second argument.
            ChallengeData.OnInviteCanceled(MessageData.GetRecipientPersonaId(), false);
        }
    }

    public class NimbleChallengeAutoDeclineSendSignal : Signal< NimbleChallengeAutoDeclineData, NimbleCommandDelegate > { }

    public class NimbleChallengeAutoDeclineSendCommand : NimbleChallengeSendCommand
    {
        [Inject]
        public NimbleChallengeAutoDeclineData ChallengeAutoDeclineMessage { protected get; set; }

        protected override NimbleMessageData MessageData
        {
            get { return ChallengeAutoDeclineMessage; }
        }

        protected override ChallengeManager ChallengeData
        {
            get { return ChallengeAutoDeclineMessage.ChallengeData; }
        }

        public override void OnSuccess()
        {
        }

        protected override bool IsMessageAllowed( out string reason )
        {
            reason = string.Empty;
            // Auto and incompatible declines check only that a recipient id is present, not the
            // challenge state. Their success handlers change no state.
            return !string.IsNullOrEmpty( MessageData.GetRecipientPersonaId() );
        }
    }

    public class NimbleChallengeIncompatibleDeclineSendSignal : Signal< NimbleChallengeIncompatibleDeclineData, NimbleCommandDelegate > { }

    /// <summary>
    /// Matches the auto-decline command in every check and handler; only its injected data type,
    /// and so the message it sends, differs.
    /// </summary>
    public class NimbleChallengeIncompatibleDeclineSendCommand : NimbleChallengeSendCommand
    {
        [Inject]
        public NimbleChallengeIncompatibleDeclineData ChallengeIncompatibleDeclineMessage { protected get; set; }

        protected override NimbleMessageData MessageData
        {
            get { return ChallengeIncompatibleDeclineMessage; }
        }

        protected override ChallengeManager ChallengeData
        {
            get { return ChallengeIncompatibleDeclineMessage.ChallengeData; }
        }

        public override void OnSuccess()
        {
        }

        protected override bool IsMessageAllowed( out string reason )
        {
            reason = string.Empty;
            return !string.IsNullOrEmpty( MessageData.GetRecipientPersonaId() );
        }
    }
}
