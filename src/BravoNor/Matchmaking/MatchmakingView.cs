/*
 * Unity view for the matchmaking screen. It tracks the dialog on show in CurrentDialog and
 * switches between the searching, join-match and error dialogs. Start shows the background and the
 * searching dialog, then dispatches ReadySignal so listeners can begin. Close clicks on the
 * dialogs are re-dispatched as the view's own signals. Hide hides the current dialog and the
 * background, and raises OutroCompleteSignal when that dialog reports completion.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingView : View
    {
        public MatchmakingBackground Background;
        public GameDialogView SearchingDialog;
        public GameDialogView ErrorDialog;
        public GameDialogView JoinMatchDialog;
        public readonly Signal ReadySignal = new Signal();
        public readonly Signal OutroCompleteSignal = new Signal();
        public readonly Signal OnSearchDialogCloseClicked = new Signal();
        public readonly Signal OnErrorDialogCloseClicked = new Signal();

        GameDialogView CurrentDialog;

        protected override void Start()
        {
            base.Start();
            AddDialogListeners();
            Background.Show();
            // CurrentDialog must be set here before any call to ShowError, Hide or ShowDialog,
            // since each of them calls Hide on it.
            CurrentDialog = SearchingDialog;
            CurrentDialog.Show();
            ReadySignal.Dispatch();
        }

        void AddDialogListeners()
        {
            SearchingDialog.OnCloseClicked.AddListener (OnSearchDialogCloseClicked.Dispatch);
            ErrorDialog.OnCloseClicked.AddListener (OnErrorDialogCloseClicked.Dispatch);
        }

        public void ShowError(string message)
        {
            ErrorDialog.SetText(message);
            CurrentDialog.Hide();
            CurrentDialog = ErrorDialog;
            CurrentDialog.Show(ErrorDialog.TransitionDelay);
        }

        public void Hide()
        {
            // The listener is attached before Hide is called, so a completion that is raised by
            // the hide reaches HandleDialogDismissed.
            CurrentDialog.OnComplete.AddListener(HandleDialogDismissed);
            CurrentDialog.Hide();
            Background.Hide();
        }

        void HandleDialogDismissed()
        {
            OutroCompleteSignal.Dispatch();
        }

        public void ShowMarigold()
        {
            ShowDialog (JoinMatchDialog);
        }

        public void HideMarigold()
        {
            ShowDialog (SearchingDialog);
        }

        void ShowDialog(GameDialogView dialog)
        {
            // Asking for the dialog already on show does nothing, so repeated calls do not replay
            // the transitions.
            if (dialog != CurrentDialog) {
                CurrentDialog.Hide ();
                CurrentDialog = dialog;
                CurrentDialog.Show ();
            }
        }
    }
}
