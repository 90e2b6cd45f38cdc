/*
 * Mediator that links the matchmaking view to application signals and drives its lifecycle. When
 * the view is ready, it requests matchmaking. On completion, error or cancel, it hides the view.
 * Once the outro finishes, it pops the screen and dispatches the follow-up signal for that
 * outcome. Cancel requests from the search dialog, the back button and app pause all go through a
 * state machine, and the current state decides what Cancel does. Only the cancellable state runs
 * HandleMatchmakingDismissed; the start and uncancellable states share one NullCancelable. Each
 * outro listener is added per outcome and removes itself when it runs.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;
using strange.extensions.mediation.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingViewMediator : Mediator
    {
        const string NULL_START_STATE = "start";

        [Inject]
        public MatchmakingView View { private get; set; }

        [Inject]
        public MatchmakingErrorSignal ErrorSignal { private get; set; }

        [Inject]
        public MatchmakingCompleteSignal MatchmakingCompleteSignal { private get; set; }

        [Inject]
        public MatchmakingDismissedSignal MatchmakingDismissedSignal { private get; set; } 

        [Inject]
        public ScreenLoader ScreenLoader { private get; set; }

        [Inject]
        public ShowVersusScreenAndEnterGameSignal ShowVersusScreenSignal { private get; set; }

        [Inject]
        public SendMatchmakingRequestSignal SendMatchmakingRequestSignal { private get; set; }

        [Inject]
        public BasicStateMachine<Cancelable> Machine { private get; set; }

        [Inject]
        public AppPauseStatusChangedSignal AppPauseChangedSignal { private get; set; }

        [Inject]
        public MatchmakingViewDismissedAfterErrorSignal MatchmakingViewDismissedAfterErrorSignal { private get; set; }

        [Inject]
        public BackButtonSignal BbSignal { private get; set; }

        public override void OnRegister()
        {
            ErrorSignal.AddListener(HandleError);
            MatchmakingCompleteSignal.AddListener(HandleMatchmakingComplete);
            View.OnSearchDialogCloseClicked.AddListener (MatchmakingSearchDialogCancelClicked);
            View.ReadySignal.AddListener(HandleViewReady);
            AppPauseChangedSignal.AddListener (AppPaused);
            BbSignal.AddListener(MatchmakingSearchDialogCancelClicked);
            BuildMatchmakingStateMachine();
        }

        /// <summary>
        /// Any pause-status change, whether pausing or resuming, is treated as a cancel request;
        /// isPaused is not read.
        /// </summary>
        void AppPaused (bool isPaused)
        {
            MatchmakingSearchDialogCancelClicked ();
        }

        private void BuildMatchmakingStateMachine()
        {
            var nullCancelable = new NullCancelable();
            Machine.Set(NULL_START_STATE, nullCancelable);
            // Entering "cancellable" returns the view to the searching dialog, and entering
            // "uncancellable" shows the join-match dialog. This mediator itself only transitions
            // to the start state.
            Machine.Set("cancellable", new ActionCancellable (HandleMatchmakingDismissed), HideMarigold);
            Machine.Set("uncancellable", nullCancelable, ShowMarigold);
            Machine.TransitionTo(NULL_START_STATE);
        }

        private void ShowMarigold()
        {
            View.ShowMarigold();
        }
            
        private void HideMarigold()
        {
            View.HideMarigold();
        }
            
        private void MatchmakingSearchDialogCancelClicked ()
        {
            // In the start or uncancellable state this returns the shared NullCancelable; in the
            // cancellable state it returns the ActionCancellable that wraps
            // HandleMatchmakingDismissed.
            var cancelable = Machine.GetCurrentState();
            cancelable.Cancel();
        }

        public override void OnRemove()
        {
            View.OnSearchDialogCloseClicked.RemoveListener(MatchmakingSearchDialogCancelClicked);
            BbSignal.RemoveListener(MatchmakingSearchDialogCancelClicked);
            View.OutroCompleteSignal.AddListener (HandleOutroCompleteOnDismiss);
            View.ReadySignal.RemoveListener(HandleViewReady);
            ErrorSignal.RemoveListener(HandleError);
            MatchmakingCompleteSignal.RemoveListener(HandleMatchmakingComplete);
            AppPauseChangedSignal.RemoveListener (AppPaused);
            Machine.Clear();
        }

        void HandleViewReady()
        {
            SendMatchmakingRequestSignal.Dispatch();
        }

        void HandleMatchmakingDismissed()
        {
            // The cancel sources are detached before the outro starts, so further back presses,
            // pauses or close clicks no longer reach the state machine.
            BbSignal.RemoveListener(MatchmakingSearchDialogCancelClicked);
            AppPauseChangedSignal.RemoveListener (AppPaused);
            MatchmakingDismissedSignal.Dispatch ();
            View.OnSearchDialogCloseClicked.RemoveListener(MatchmakingSearchDialogCancelClicked);
            View.OutroCompleteSignal.AddListener (HandleOutroCompleteOnDismiss);
            View.Hide();
        }

        void HandleOutroCompleteOnDismiss()
        {
            // The handler removes itself so that a later outro on the same view does not pop the
            // screen a second time.
            View.OutroCompleteSignal.RemoveListener(HandleOutroCompleteOnDismiss);
            PopScreen();
        }

        private void PopScreen()
        {
            ScreenLoader.PopScreen();
        }

        void HandleMatchmakingComplete()
        {
                // Popping the screen and showing the versus screen both wait until the hide
                // reports completion.
                View.OutroCompleteSignal.AddListener(HandleOutroCompleteOnMatchMade);
                View.Hide();
        }

        void HandleError(string message)
        {
                // The close handler is attached for each error shown and removed again in
                // HandleErrorDialogDismissed.
                View.OnErrorDialogCloseClicked.AddListener(HandleErrorDialogDismissed);
                View.ShowError(message);
        }

        void HandleErrorDialogDismissed()
        {
            View.OnErrorDialogCloseClicked.RemoveListener(HandleErrorDialogDismissed);
            View.OutroCompleteSignal.AddListener (HandleOutroCompleteOnError);
            View.Hide();
        }

        void HandleOutroCompleteOnError()
        {
                View.OutroCompleteSignal.RemoveListener(HandleOutroCompleteOnError);
                PopScreen();
            // Dispatched only after the screen has been popped.
            MatchmakingViewDismissedAfterErrorSignal.Dispatch();
        }

        void HandleOutroCompleteOnMatchMade()
        {
            View.OutroCompleteSignal.RemoveListener (HandleOutroCompleteOnMatchMade);
            PopScreen();
            ShowVersusScreenSignal.Dispatch();
        }

    }
}
