/*
 * Drives the challenge menu as a small state machine: it mirrors ChallengeManager.CurrentStatus
 * into a ChallengeMenuState, pushes each state to ChallengeMenuView, and turns the view's button
 * signals into invite, accept and decline dispatches. OnRegister shows the local name, subscribes,
 * seeds the state from the manager's current status and then announces that the screen is visible.
 * OnRemove unsubscribes and tells the manager the menu closed. MenuState is the shared state:
 * every button handler checks it before acting, and UpdateChallengeState combines it with the new
 * status to pick the next state or close.
 */
using NimbleCommands;
using UnityEngine;

using ChallengeMenuState = IxlaRia.ChallengeMenuView.ChallengeMenuState;

namespace IxlaRia
{
    public class ChallengeMenuMediator : ScreenMediator
    {
        [Inject]
        public ChallengeMenuView View { get; set; }
        [Inject]
        public ChallengeManager ChallengeManager { get; set; }
        [Inject]
        public OnChallengeStatusChangedSignal OnChallengeStatusChangedSignal { get; set; }
        [Inject]
        public ChallengeAcceptSignal ChallengeAcceptSignal { get; set; }
        [Inject]
        public ChallengeDeclineSignal ChallengeDeclineSignal { get; set; }
        [Inject]
        public ChallengeInviteSignal ChallengeInviteSignal { get; set; }
        [Inject]
        public FriendRemoveSignal FriendRemoveSignal { get; set; }
        [Inject]
        public ChallengeScreenVisibleSignal ChallengeScreenVisibleSignal { get; set; }
        [Inject]
        public IxlaRiaUser IxlaRiaUser { get; set; }

        /// <summary>
        /// Starts at PreparingToChallenge, the enum's zero value, and stays there if
        /// InitWithChallengeState closes the menu instead of setting a state. Only SetMenuState
        /// writes it, so it matches what the view last displayed.
        /// </summary>
        private ChallengeMenuState MenuState;

        public override void OnRegister()
        {
            base.OnRegister();

            View.ShowLocalPlayer(IxlaRiaUser.DisplayName);

            OnChallengeStatusChangedSignal.AddListener(UpdateChallengeState);
            View.OnAcceptButtonClickedSignal.AddListener(OnAcceptButtonClicked);
            View.OnCancelButtonClickedSignal.AddListener(OnCancelButtonClicked);
            View.OnSendChallengeButtonClickedSignal.AddListener(OnSendChallengeButtonClicked);
            View.OnDeclineChallengeButtonClickedSignal.AddListener(OnDeclineChallengeButtonClicked);
            View.OnForceInstantDeclineChallengeSignal.AddListener(OnForceInstantDecline);
            FriendRemoveSignal.AddListener(OnFriendRemoved);
            // Runs after all listeners are attached, and the visible signal is dispatched only
            // after the first state has been pushed to the view.
            InitWithChallengeState(ChallengeManager.CurrentStatus);
            this.ChallengeScreenVisibleSignal.Dispatch();
        }

        public override void OnRemove()
        {
            if (this.OnChallengeStatusChangedSignal != null)
            {
                OnChallengeStatusChangedSignal.RemoveListener(UpdateChallengeState);
            }

            this.FriendRemoveSignal.RemoveListener(OnFriendRemoved);
            View.OnAcceptButtonClickedSignal.RemoveListener(OnAcceptButtonClicked);
            View.OnCancelButtonClickedSignal.RemoveListener(OnCancelButtonClicked);
            View.OnSendChallengeButtonClickedSignal.RemoveListener(OnSendChallengeButtonClicked);
            View.OnDeclineChallengeButtonClickedSignal.RemoveListener(OnDeclineChallengeButtonClicked);
            View.OnForceInstantDeclineChallengeSignal.RemoveListener(OnForceInstantDecline);
            // The manager is notified after the listeners are gone, so any status change it raises
            // in response no longer reaches this mediator.
            ChallengeManager.OnChallengeMenuClosed();
            base.OnRemove();
        }

        protected override void OnCloseButtonClicked()
        {
            // The window's close button behaves exactly like Cancel, including the decline
            // dispatch when a challenge is in progress.
            OnCancelButtonClicked();
        }

        void InitWithChallengeState(ChallengeStatus state)
        {
            // None means the local player is starting a challenge, ChallengeReceived shows the
            // incoming invite, and a challenge already sent or accepted closes the menu at once;
            // any other status leaves the menu untouched.
            switch (state)
            {
                case ChallengeStatus.None:
                    {
                        SetMenuState(ChallengeMenuState.PreparingToChallenge);
                        ChallengeManager.OnChallengeMenuPreparing();
                        break;
                    }
                case ChallengeStatus.ChallengeReceived:
                    {
                        SetMenuState(ChallengeMenuState.ReceivedChallenge);
                        break;
                    }
                case ChallengeStatus.ChallengeSent:
                case ChallengeStatus.ChallengeAccepted:
                    {
                        View.Close();
                        break;
                    }
            }
        }

        void UpdateChallengeState(ChallengeState state)
        {
            // The transition depends on both the manager's status and the current MenuState.
            // Example: after Send, status becomes ChallengeSent and PreparingToChallenge moves to
            // WaitingForOpponentToAccept; if status then returns to None, the menu shows
            // OpponentDeclined and closes two seconds later.
            switch (ChallengeManager.CurrentStatus)
            {
                case ChallengeStatus.None:
                    {
                        if (MenuState == ChallengeMenuState.WaitingForOpponentToAccept)
                        {
                            SetMenuState(ChallengeMenuState.OpponentDeclined);
                            // Invoke schedules CloseAfterDeclineMessage by its name after 2
                            // seconds; renaming that method breaks this call without a compile
                            // error.
                            Invoke("CloseAfterDeclineMessage", 2.0f);
                        }
                        else if (MenuState == ChallengeMenuState.ReceivedChallenge)
                        {
                            SetMenuState(ChallengeMenuState.InvitationCancelled);
                            Invoke("CloseAfterDeclineMessage", 2.0f);
                        }
                        else
                        {
                            // A None status in any other state, such as PreparingToChallenge or
                            // BothAccepted, closes immediately with no message.
                            View.Close();
                        }
                        break;
                    }
                case ChallengeStatus.ChallengeSent:
                    {
                        if (MenuState == ChallengeMenuState.PreparingToChallenge)
                        {
                            SetMenuState(ChallengeMenuState.WaitingForOpponentToAccept);
                        }
                        else
                        {
                            View.Close();
                        }
                        break;
                    }
                case ChallengeStatus.ChallengeAccepted:
                    {
                        // Both sides reach BothAccepted: the sender from
                        // WaitingForOpponentToAccept and the receiver from ReceivedChallenge.
                        if (MenuState == ChallengeMenuState.WaitingForOpponentToAccept ||
                            MenuState == ChallengeMenuState.ReceivedChallenge)
                        {
                            SetMenuState(ChallengeMenuState.BothAccepted);
                        }
                        else
                        {
                            View.Close();
                        }
                        break;
                    }
                case ChallengeStatus.ChallengeReceived:
                    {
                        // A new incoming challenge while this menu is open always closes it.
                        View.Close();
                        break;
                    }
            }
        }

        void SetMenuState(ChallengeMenuState state)
        {
            MenuState = state;
            View.ShowChallengeMenuState(MenuState);
        }

        void OnAcceptButtonClicked()
        {
            if (MenuState == ChallengeMenuState.ReceivedChallenge)
            {
                this.ChallengeAcceptSignal.Dispatch(ChallengeMessageCallback);
            }
            else { }
        }

        void OnCancelButtonClicked()
        {
            // In PreparingToChallenge nothing has been sent, so Cancel just closes; in the three
            // in-progress states it declines first and then closes. OpponentDeclined and
            // InvitationCancelled match no case, so Cancel does nothing there and the delayed
            // close ends the screen.
            switch (MenuState)
            {
                case ChallengeMenuState.PreparingToChallenge:
                    {
                        View.Close();
                        break;
                    }
                case ChallengeMenuState.WaitingForOpponentToAccept:
                case ChallengeMenuState.ReceivedChallenge:
                case ChallengeMenuState.BothAccepted:
                    {
                        this.ChallengeDeclineSignal.Dispatch(ChallengeMessageCallback);
                        View.Close();
                        break;
                    }
            }
        }

        void OnSendChallengeButtonClicked()
        {
            if (MenuState == ChallengeMenuState.PreparingToChallenge)
            {
                // Requires SetOpponent to have run on the view; the opponent's PersonaId is the
                // invite target.
                this.ChallengeInviteSignal.Dispatch(View.Opponent.PersonaId, ChallengeMessageCallback);
            }
            else { }
        }

        void OnDeclineChallengeButtonClicked()
        {
            if (MenuState == ChallengeMenuState.ReceivedChallenge)
            {
                this.ChallengeDeclineSignal.Dispatch(ChallengeMessageCallback);
                View.Close();
            }
            else { }
        }

        void ChallengeMessageCallback(NimbleCommandStatus status) { }

        void CloseAfterDeclineMessage()
        {
            View.Close();
        }

        void OnForceInstantDecline()
        {
            // Unlike the other declines, this passes an inline no-op callback and closes with
            // CloseImmediately.
            this.ChallengeDeclineSignal.Dispatch((arg) => { });
            View.CloseImmediately();
        }

        void OnFriendRemoved(FriendRecord friend)
        {
            // Any friend removal cancels, whichever friend was removed.
            OnCancelButtonClicked();
        }
    }
}
