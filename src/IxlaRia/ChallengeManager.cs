/*
 * Tracks one challenge between the local player and one persona in a single ChallengeState. The
 * send commands call the Can... checks before sending and the On... methods after sending.
 * Incoming messages go to OnChallengeMessageReceived. The status moves from None or Preparing to
 * Sent or Received, then to Accepted, or to Declined or Canceled followed by an immediate return
 * to None. Every transition goes through SetStatus, which dispatches the shared state object only
 * when the status really changes.
 */
using System;
using NimbleCommands;

namespace IxlaRia
{
    /// <summary>
    /// The one challenge in progress: with whom, its id, both players' game metadata and its
    /// status. The send commands ask it whether a message is allowed and tell it when one went
    /// out; received challenge messages move it on. Every status change is announced.
    /// </summary>
    public class ChallengeManager
    {
        /// <summary>
        /// Each injected signal may be unset, so every dispatch below checks for null first.
        /// </summary>
        [Inject]
        public OnChallengeStatusChangedSignal OnChallengeStatusChangedSignal { private get; set; }

        [Inject]
        public ChallengeGetReadyForPlaySignal ChallengeGetReadyForPlaySignal { private get; set; }

        [Inject]
        public ChallengeReadyForPlaySignal ChallengeReadyForPlaySignal { private get; set; }

        [Inject]
        public ChallengeOnInviteReceivedSignal ChallengeOnInviteReceivedSignal { private get; set; }

        [Inject]
        public NimbleChallengeAutoDeclineSendSignal NimbleChallengeAutoDeclineSendSignal { private get; set; }

        /// <summary>
        /// Every dispatched signal carries this one instance, so listeners see later changes made
        /// to it.
        /// </summary>
        private readonly ChallengeState state = new ChallengeState();

        public ChallengeStatus CurrentStatus
        {
            get { return state.Status; }
        }

        public string CurrentPersonaID
        {
            get { return state.PersonaID; }
        }

        public string ChallengeID
        {
            get { return state.ChallengeID; }
        }

        public string GameMetadataPlayer
        {
            get { return state.GameMetadataPlayer; }
            set { state.GameMetadataPlayer = value; }
        }

        public string GameMetadataOpponent
        {
            get { return state.GameMetadataOpponent; }
        }

        /// <summary>
        /// Only an idle manager moves to Preparing; opening the menu during a live challenge
        /// changes nothing.
        /// </summary>
        public void OnChallengeMenuPreparing()
        {
            if (CurrentStatus == ChallengeStatus.None)
            {
                SetStatus(ChallengeStatus.Preparing);
            }
        }

        /// <summary>
        /// A menu closed before the challenge was accepted leaves no challenge behind.
        /// </summary>
        public void OnChallengeMenuClosed()
        {
            if (CurrentStatus != ChallengeStatus.ChallengeAccepted)
            {
                ClearChallenge();
            }
        }

        /// <summary>
        /// An invite is allowed only from None or Preparing. Otherwise the reason names the status,
        /// for example "A challenge is already ChallengeSent".
        /// </summary>
        public bool CanSendInvite(string personaId, out string reason)
        {
            if (string.IsNullOrEmpty(personaId))
            {
                reason = "No opponent";
                return false;
            }
            if (CurrentStatus != ChallengeStatus.None && CurrentStatus != ChallengeStatus.Preparing)
            {
                reason = "A challenge is already " + CurrentStatus;
                return false;
            }
            reason = string.Empty;
            return true;
        }

        /// <summary>
        /// A fresh Guid becomes the challenge id. The opponent's metadata is cleared here and
        /// arrives later with their AcceptBattle message.
        /// </summary>
        public void OnInviteSent(string personaId)
        {
            state.PersonaID = personaId;
            state.ChallengeID = Guid.NewGuid().ToString();
            state.GameMetadataOpponent = null;
            SetStatus(ChallengeStatus.ChallengeSent);
        }

        public bool CanAcceptChallenge(string personaId)
        {
            return IsCurrentOpponent(personaId);
        }

        public void OnInviteAccepted(string personaId)
        {
            SetStatus(ChallengeStatus.ChallengeAccepted);
            GetReadyForPlay();
        }

        /// <summary>
        /// A persona can be declined only while a challenge with that persona is active.
        /// </summary>
        public bool CanDeclineChallenge(string personaId)
        {
            return IsCurrentOpponent(personaId) && CurrentStatus != ChallengeStatus.None;
        }

        /// <summary>
        /// The local player cancelled or declined; the opponent's cancel arrives as a message.
        /// </summary>
        public void OnInviteCanceled(string personaId, bool byOpponent)
        {
            if (!IsCurrentOpponent(personaId))
            {
                return;
            }
            // Listeners get two status dispatches: first Declined or Canceled, then None from
            // ClearChallenge.
            SetStatus(byOpponent ? ChallengeStatus.ChallengeDeclined : ChallengeStatus.ChallengeCanceled);
            ClearChallenge();
        }

        /// <summary>
        /// Applies a challenge message received from another player.
        /// </summary>
        public void OnChallengeMessageReceived(string senderPersonaId, ChallengeMessage message)
        {
            if (message == null)
            {
                return;
            }
            if (message.MessageType == NimbleChallengeMessage.InviteToBattle)
            {
                // A new invite is taken only when idle; the sender becomes the opponent and the
                // sender's metadata is kept. When busy, an invite from a different persona is
                // auto-declined, and a repeated invite from the current opponent is ignored.
                if (CurrentStatus == ChallengeStatus.None || CurrentStatus == ChallengeStatus.Preparing)
                {
                    state.PersonaID = senderPersonaId;
                    state.ChallengeID = message.ChallengeID;
                    state.GameMetadataOpponent = message.GameMetadata;
                    SetStatus(ChallengeStatus.ChallengeReceived);
                    if (ChallengeOnInviteReceivedSignal != null)
                    {
                        ChallengeOnInviteReceivedSignal.Dispatch(senderPersonaId);
                    }
                }
                else if (!IsCurrentOpponent(senderPersonaId))
                {
                    // Busy with another challenge: the newcomer is declined without asking.
                    SendAutoDeclineMessage(senderPersonaId, false);
                }
            }
            else if (message.MessageType == NimbleChallengeMessage.AcceptBattle)
            {
                // An acceptance counts only when the local player sent the challenge and the
                // sender is the persona who was invited.
                if (CurrentStatus == ChallengeStatus.ChallengeSent && IsCurrentOpponent(senderPersonaId))
                {
                    state.GameMetadataOpponent = message.GameMetadata;
                    SetStatus(ChallengeStatus.ChallengeAccepted);
                    GetReadyForPlay();
                }
            }
            else if (message.MessageType == NimbleChallengeMessage.CancelBattle
                || message.MessageType == NimbleChallengeMessage.AutoDeclineBattle
                || message.MessageType == NimbleChallengeMessage.IncompatibleDeclineBattle)
            {
                // Any of the three cancel or decline types from the current opponent ends an
                // active challenge; the message's challenge id is not compared.
                if (IsCurrentOpponent(senderPersonaId) && CurrentStatus != ChallengeStatus.None)
                {
                    SetStatus(ChallengeStatus.ChallengeDeclined);
                    ClearChallenge();
                }
            }
        }

        public void SendAutoDeclineMessage(string personaId, bool incompatible)
        {
            if (NimbleChallengeAutoDeclineSendSignal != null)
            {
                // The result status of the send is ignored by the empty callback.
                NimbleChallengeAutoDeclineSendSignal.Dispatch(new NimbleChallengeAutoDeclineData(personaId, this), status => { });
            }
        }

        /// <summary>
        /// Acts as if the persona had sent an auto-decline.
        /// </summary>
        public void SimulateLocalAutoDeclineMessage(string personaId)
        {
            // Has an effect only when the persona is the current opponent and a challenge is
            // active.
            OnChallengeMessageReceived(personaId, new ChallengeMessage { MessageType = NimbleChallengeMessage.AutoDeclineBattle, ChallengeID = ChallengeID });
        }

        /// <summary>
        /// GameMetadataPlayer is left as it is, so the local metadata survives across challenges.
        /// </summary>
        public void ClearChallenge()
        {
            state.PersonaID = null;
            state.ChallengeID = null;
            state.GameMetadataOpponent = null;
            SetStatus(ChallengeStatus.None);
        }

        private bool IsCurrentOpponent(string personaId)
        {
            // A null or empty id never matches, so while no opponent is set every opponent check
            // fails.
            return !string.IsNullOrEmpty(personaId) && personaId == state.PersonaID;
        }

        private void GetReadyForPlay()
        {
            // The get-ready signal is dispatched before the ready signal, each carrying the same
            // state.
            if (ChallengeGetReadyForPlaySignal != null)
            {
                ChallengeGetReadyForPlaySignal.Dispatch(state);
            }
            if (ChallengeReadyForPlaySignal != null)
            {
                ChallengeReadyForPlaySignal.Dispatch(state);
            }
        }

        private void SetStatus(ChallengeStatus status)
        {
            // Setting the current status again dispatches nothing; for example, ClearChallenge
            // while already None is silent.
            if (state.Status == status)
            {
                return;
            }
            state.Status = status;
            if (OnChallengeStatusChangedSignal != null)
            {
                OnChallengeStatusChangedSignal.Dispatch(state);
            }
        }
    }
}
