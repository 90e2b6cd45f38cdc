/*
 * Drives the first-launch login prompt. The player can tap Play to skip, or Login to open the
 * identity settings screen. The mediator then follows social login status changes to show or hide
 * the prompt buttons and the network spinner, and it reports each funnel step. After a login with
 * possible conflicts, Update waits up to the view's WaitForConflictDetectionTime; if no conflict
 * screen appears, it restores the buttons and reports no reconciliation. OfferInitialLoginCommand
 * reads the SeenLoginPrompt preference written here.
 */
using System;
using BravoNor.Common;
using IxlaRia;
using ScreenLoader = BravoNor.Common.ScreenLoader;
using BravoNor.NetworkRequest;
using BravoNor.Utilities;
using BravoNor.Progression;
using BravoNor.CopernicusEvents;

namespace BravoNor.Social
{
    public class SocialLoginStatusChangedSignal : strange.extensions.signal.impl.Signal<SocialLoginStatus>
    {
    }

    public class SocialAccountSelectionSignal : strange.extensions.signal.impl.Signal<string>
    {
    }

    /// <summary>
    /// Integer sub-type codes cast to int and sent with funnel events. The explicit values,
    /// including -1 for a failed login, are what gets reported.
    /// </summary>
    public class ReturningPlayerEventSubTypes
    {
        public enum LoginState
        {
            NoMatch = 0,
            Match = 1,
            Fail = -1
        }

        public enum ProgressLoaded
        {
            Fb = 1,
            GooglePlay = 2
        }

        public enum ProfileChoosen
        {
            NoReconciliation = 0,
            ProfileSelected = 1
        }
    }

    public class InitialLoginPromptMediator : strange.extensions.mediation.impl.Mediator
    {
        public const String LOGIN_FACEBOOK = "FACEBOOK";
        public const String LOGIN_GOOGLE_PLAY = "GOOGLE";

        [Inject]
        public InitialLoginPromptView View { private get; set; }

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public SocialService SocialService { private get; set; }

        [Inject]
        public ShowForegroundNetworkRequestSpinnerSignal ShowForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public HideForegroundNetworkRequestSpinnerSignal HideForegroundNetworkRequestSpinnerSignal { private get; set; }

        [Inject]
        public SocialLoginStatusChangedSignal SocialLoginStatusChangedSignal { private get; set; }

        [Inject]
        public SocialAccountSelectionSignal SocialAccountSelectionSignal { private get; set; }

        [Inject]
        public Stopwatch Stopwatch { private get; set; }

        [Inject]
        public FunnelProgressTracker FunnelProgressTracker { private get; set; }

        [Inject]
        public PlayerPrefsProvider PlayerPrefsProvider { private get; set; }

        /// <summary>
        /// Set when a login may have conflicts. It is cleared when the conflict screen appears or
        /// when Update's wait runs out. While it is set, each Update compares the elapsed time
        /// against the view's limit.
        /// </summary>
        private bool WaitingForConflictDetection;

        public override void OnRegister()
        {
            View.OnLoginTappedSignal.AddListener(HandleLoginTapped);
            View.OnPlayTappedSignal.AddListener(HandlePlayTapped);
            SocialLoginStatusChangedSignal.AddListener(HandleSocialLoginStatusChanged);
            SocialAccountSelectionSignal.AddListener(HandleSocialAccountsSelection);
        }

        public override void OnRemove()
        {
            View.OnLoginTappedSignal.RemoveListener(HandleLoginTapped);
            View.OnPlayTappedSignal.RemoveListener(HandlePlayTapped);
            SocialLoginStatusChangedSignal.RemoveListener(HandleSocialLoginStatusChanged);
            SocialAccountSelectionSignal.RemoveListener(HandleSocialAccountsSelection);
        }

        private void HandleLoginTapped()
        {
            // The ReturningPlayer step completes as soon as the settings screen is asked for,
            // before any login result is known.
            SocialService.ShowIdentitySettingsScreen(true);
            FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ReturningPlayer);
        }

        private void HandleSocialAccountsSelection(string authenticatorType)
        {
            // The conflict listener is added on every selection, whatever the type. An unknown
            // type adds it but reports no funnel event.
            SocialService.AddLoginStatusIdentityConflictListener();

            switch (authenticatorType)
            {
                case LOGIN_FACEBOOK:
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LoadProgress,(int)ReturningPlayerEventSubTypes.ProgressLoaded.Fb);
                    break;
                case LOGIN_GOOGLE_PLAY:
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LoadProgress,(int)ReturningPlayerEventSubTypes.ProgressLoaded.GooglePlay);
                    break;
                default:
                    break;
            }
        }

        private void HandleSocialLoginStatusChanged(SocialLoginStatus newStatus)
        {
            switch (newStatus)
            {
                case SocialLoginStatus.None:
                    break;
                // Hides the buttons and shows the spinner while the external authenticator is
                // open. The failure and connection-lost cases below undo both and report a failed
                // login.
                case SocialLoginStatus.LaunchedExternalAuthenticator:
                    View.SetButtonVisibility(false);
                    ShowForegroundNetworkRequestSpinnerSignal.Dispatch();
                    break;
                case SocialLoginStatus.ExternalAuthenticatorFailedOrClosed:
                case SocialLoginStatus.ConnectionLostAuthenticatorsClosed:
                    View.SetButtonVisibility(true);
                    HideForegroundNetworkRequestSpinnerSignal.Dispatch();
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LoginSuccess,(int)ReturningPlayerEventSubTypes.LoginState.Fail);
                    break;
                case SocialLoginStatus.UserLoggedInPotentialConflicts:
                    // Starts timing the conflict detection wait. The spinner and buttons stay as
                    // they are until a later status or Update's timeout.
                    Stopwatch.SnapshotTime();
                    WaitingForConflictDetection = true;
                    break;
                case SocialLoginStatus.UserLoggedInNoConflictsFound:
                    HideForegroundNetworkRequestSpinnerSignal.Dispatch();
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LoginSuccess,(int)ReturningPlayerEventSubTypes.LoginState.NoMatch);
                    View.SetButtonVisibility(true);
                    break;
                case SocialLoginStatus.IdentityConflictResolutionScreenShown:
                    // Clearing the flag here keeps Update's timeout from also reporting
                    // NoReconciliation for the same login.
                    WaitingForConflictDetection = false;
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.LoginSuccess,(int)ReturningPlayerEventSubTypes.LoginState.Match);
                    break;
                case SocialLoginStatus.ConflictResolvedNoRestartNeeded:
                    HideForegroundNetworkRequestSpinnerSignal.Dispatch();
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ChooseProfile,(int)ReturningPlayerEventSubTypes.ProfileChoosen.ProfileSelected);
                    View.SetButtonVisibility(true);
                    break;
                case SocialLoginStatus.ConflictResolvedRestartNeeded:
                    // Marks the prompt as seen but does not hide the spinner or restore the
                    // buttons, unlike the no-restart case above.
                    MarkLoginPromptAsShown();
                    FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ChooseProfile,(int)ReturningPlayerEventSubTypes.ProfileChoosen.ProfileSelected);
                    break;
                default:
                    // Any status not listed throws, so a new SocialLoginStatus member needs its
                    // own case here.
                    throw new ArgumentOutOfRangeException("newStatus", newStatus, null);
            }
        }

        public void Update()
        {
            // Example: with WaitForConflictDetectionTime 5, the first Update where GetElapsedTime
            // exceeds 5 since the snapshot ends the wait; exactly 5 does not.
            if (WaitingForConflictDetection && Stopwatch.GetElapsedTime() > View.WaitForConflictDetectionTime)
            {
                WaitingForConflictDetection = false;
                View.SetButtonVisibility(true);
                HideForegroundNetworkRequestSpinnerSignal.Dispatch();
                FunnelProgressTracker.CompleteEvent(CopernicusFunnelEventsVersionThree.ChooseProfile,(int)ReturningPlayerEventSubTypes.ProfileChoosen.NoReconciliation);
            }
        }

        private void HandlePlayTapped()
        {
            // Pops the prompt and marks it seen before invoking the Action the screen holds as its
            // context, so that callback runs with the prompt already gone.
            ScreenLoader.PopScreen();
            MarkLoginPromptAsShown();
            var callback = View.GetContext();
            callback();
        }

        private void MarkLoginPromptAsShown()
        {
            // OfferInitialLoginCommand reads this same key string with a default of false, so the
            // two spellings must match.
            PlayerPrefsProvider.SetBool("SeenLoginPrompt", true);
        }
    }
}
