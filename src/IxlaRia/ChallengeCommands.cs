/*
 * Commands that carry challenge actions and events between the app, the Nimble challenge signals
 * and the ChallengeManager. Each command gets its inputs by injection and does all its work in
 * Execute. Invite, accept and decline pack a persona id and the manager into a data object and
 * dispatch it with the caller's callback. The other commands call the manager directly, or turn a
 * challenge event into a toast, a compatibility answer or a telemetry event.
 */
using System;
using System.Collections.Generic;
using NimbleCommands;
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class ChallengeInviteCommand : Command
    {
        /// <summary>
        /// The injected persona id goes into the invite data, unlike accept and decline, which read
        /// theirs from the manager.
        /// </summary>
        [Inject]
        public string PersonaId { private get; set; }

        [Inject]
        public NimbleCommandDelegate Callback { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        [Inject]
        public NimbleChallengeInviteSendSignal NimbleChallengeInviteSendSignal { private get; set; }

        public override void Execute()
        {
            // Callback is passed through untouched, so the caller learns the result from whoever
            // handles the send signal.
            NimbleChallengeInviteSendSignal.Dispatch(new NimbleChallengeInviteData(PersonaId, ChallengeManager), Callback);
        }
    }

    public class ChallengeAcceptCommand : Command
    {
        [Inject]
        public NimbleCommandDelegate Callback { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        [Inject]
        public NimbleChallengeAcceptSendSignal NimbleChallengeAcceptSendSignal { private get; set; }

        public override void Execute()
        {
            // The persona id is ChallengeManager.CurrentPersonaID, so this answers whichever
            // challenge the manager holds when the command runs.
            NimbleChallengeAcceptSendSignal.Dispatch(new NimbleChallengeAcceptData(ChallengeManager.CurrentPersonaID, ChallengeManager), Callback);
        }
    }

    public class ChallengeDeclineCommand : Command
    {
        [Inject]
        public NimbleCommandDelegate Callback { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        [Inject]
        public NimbleChallengeDeclineSendSignal NimbleChallengeDeclineSendSignal { private get; set; }

        public override void Execute()
        {
            // Same shape as accept; only the signal and data type differ.
            NimbleChallengeDeclineSendSignal.Dispatch(new NimbleChallengeDeclineData(ChallengeManager.CurrentPersonaID, ChallengeManager), Callback);
        }
    }

    public class ChallengeAutoDeclineCommand : Command
    {
        [Inject]
        public string PersonaId { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        public override void Execute()
        {
            // Unlike decline, this reaches the manager directly, with no signal and no callback.
            ChallengeManager.SendAutoDeclineMessage(PersonaId, false);
        }
    }

    public class ChallengeSetLocalMetadataCommand : Command
    {
        [Inject]
        public string Metadata { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        public override void Execute()
        {
            // Stores the local player's game metadata on the manager, replacing any earlier value.
            ChallengeManager.GameMetadataPlayer = Metadata;
        }
    }

    public class ChallengeClearCommand : Command
    {
        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        public override void Execute()
        {
            ChallengeManager.ClearChallenge();
        }
    }

    /// <summary>
    /// Hands a received challenge message to the manager.
    /// </summary>
    public class ChallengeEventRecordRecievedCommand : Command
    {
        [Inject]
        public NimbleServiceChallengeService.ChallengeEvent ChallengeEvent { private get; set; }

        [Inject]
        public ChallengeManager ChallengeManager { private get; set; }

        public override void Execute()
        {
            // The sender id and the deserialized event go to the manager as two separate
            // arguments.
            ChallengeManager.OnChallengeMessageReceived(ChallengeEvent.SenderPersonaID, ChallengeEvent.Deserialize());
        }
    }

    /// <summary>
    /// A friend's challenge arrived: the player is told with a toast.
    /// </summary>
    public class ChallengeOnInviteReceivedCommand : Command
    {
        [Inject]
        public string PersonaId { private get; set; }

        [Inject]
        public FriendsDatabase FriendsDatabase { private get; set; }

        [Inject]
        public ChallengeShowToastSignal ChallengeShowToastSignal { private get; set; }

        public override void Execute()
        {
            // A persona id with no friend record yields null here.
            FriendRecord friend = FriendsDatabase.GetRecordForPersonaId(PersonaId);
            // An invite from someone not in FriendsDatabase shows no toast and is otherwise
            // dropped without notice.
            if (friend != null)
            {
                ChallengeShowToastSignal.Dispatch(friend);
            }
        }
    }

    public class ChallengeShowToastCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public ILocalizer Localizer { private get; set; }

        [Inject]
        public ToasterShowSignal ToasterShowSignal { private get; set; }

        public override void Execute()
        {
            // The localized text is used as a format string, with the friend's display name as
            // argument {0}.
            string text = string.Format(Localizer.GetLocalizedStringSafe(LocalizationConfigKey.ChallengeIncomingToast), FriendRecord.DisplayName);
            // The toast carries an incoming system-event record stamped with the current Unix time
            // in seconds; such records count as system-incoming and are left unread.
            ToasterShowSignal.Dispatch(ChatEventRecord.CreateIncomingSystemInternalMsg(FriendRecord.PersonaId, text, TimeHelper.GetUtcNowUnixTimeInSeconds()), FriendRecord);
        }
    }

    /// <summary>
    /// Shows why the friend cannot be challenged, as the game's denial reason tells it.
    /// </summary>
    public class ChallengeShowOpponentIncompatibleToastCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public SocialChallengeGetClientOpponentDenialReasonSignal SocialChallengeGetClientOpponentDenialReasonSignal { private get; set; }

        [Inject]
        public ToasterShowSignal ToasterShowSignal { private get; set; }

        public override void Execute()
        {
            // The toast is shown only when the listener invokes the reason callback, with whatever
            // text it passes.
            SocialChallengeGetClientOpponentDenialReasonSignal.Dispatch(FriendRecord, reason =>
                ToasterShowSignal.Dispatch(ChatEventRecord.CreateIncomingSystemInternalMsg(FriendRecord.PersonaId, reason, TimeHelper.GetUtcNowUnixTimeInSeconds()), FriendRecord));
        }
    }

    /// <summary>
    /// A friend may be challenged unless the game denies it (for instance on a content version
    /// mismatch); the answer goes to the callback.
    /// </summary>
    public class ChallengeOpponentCompatibilityTestCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public Action<bool> Callback { private get; set; }

        [Inject]
        public SocialChallengeAllowClientOpponentDenialSignal SocialChallengeAllowClientOpponentDenialSignal { private get; set; }

        public override void Execute()
        {
            // Starts as allowed; a listener vetoes by invoking the action it is handed.
            bool denied = false;
            // Only a veto made during Dispatch counts. With no listener, or none that calls the
            // action, denied stays false.
            SocialChallengeAllowClientOpponentDenialSignal.Dispatch(FriendRecord, () => denied = true);
            // Callback gets the inverse: no veto gives true, a single veto gives false.
            Callback(!denied);
        }
    }

    /// <summary>
    /// Reports each challenge status change: its status, id and opponent.
    /// </summary>
    public class ChallengeSendNimbleTelemetryCommand : Command
    {
        /// <summary>
        /// Event type and name passed to LogCustomEvent for every challenge status change.
        /// </summary>
        private const string CHALLENGE_EVENT_TYPE = "challenge";
        private const string CHALLENGE_EVENT_NAME = "Friend Challenge";

        [Inject]
        public ChallengeState ChallengeState { private get; set; }

        [Inject]
        public NimbleTracking NimbleTracking { private get; set; }

        public override void Execute()
        {
            // The order is status, challenge id, opponent persona id. The status description is
            // lowercased, and a null id becomes an empty string, so three strings are always sent.
            Dictionary<string, string> parameters = NimbleTracking.BuildNimbleParameterData(new[]
            {
                ChallengeState.Status.GetDescription().ToLower(),
                ChallengeState.ChallengeID ?? string.Empty,
                ChallengeState.PersonaID ?? string.Empty
            });
            NimbleTracking.LogCustomEvent(CHALLENGE_EVENT_TYPE, CHALLENGE_EVENT_NAME, parameters);
        }
    }
}
