/*
 * Mediates PvpDialogsView. It reacts to the disconnect-timer start, opponent-disconnected and hide
 * signals by showing or hiding dialogs, and turns the dialog's quit press into a concede dispatch.
 * Each listener added in OnRegister is removed in OnRemove.
 */
using BravoNor.Matchmaking;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    /// <summary>
    /// Payload-free signals; PvpStateChangeHandler dispatches both of them to drive this mediator.
    /// </summary>
    public class HidePvpDialogsSignal : Signal { }
    public class OpponentDisconnectedSignal : Signal { }

    public class PvpDialogsViewMediator : Mediator
    {
        [Inject]
        public PvpDialogsView View { private get; set; }

        [Inject]
        public OpponentDisconnectTimerStartSignal OpponentDisconnectTimerStartSignal { private get; set; }

        [Inject]
        public OpponentDisconnectedSignal OpponentDisconnectedSignal { private get; set; }

        [Inject]
        public HidePvpDialogsSignal HideDialogsSignal { private get; set; }

        [Inject]
        public TurnTimerConfigService TurnTimerConfigService { private get; set; }

        [Inject]
        public ConcedeForOpponentSignal ConcedeSignal { private get; set; }

        public override void OnRegister()
        {
            OpponentDisconnectTimerStartSignal.AddListener(HandleOpponentDisconnectTimerStarted);
            OpponentDisconnectedSignal.AddListener(HandleOpponentDisconnected);
            HideDialogsSignal.AddListener(HandleHideDialogs);
            View.PressQuitSignal.AddListener(HandlePressedQuit);
        }

        public override void OnRemove()
        {
            OpponentDisconnectTimerStartSignal.RemoveListener(HandleOpponentDisconnectTimerStarted);
            OpponentDisconnectedSignal.RemoveListener(HandleOpponentDisconnected);
            HideDialogsSignal.RemoveListener(HandleHideDialogs);
            View.PressQuitSignal.RemoveListener(HandlePressedQuit);
        }
        
        private void HandleOpponentDisconnected()
        {
            View.ShowOpponentDisconnectedDialog();
        }
        
        private void HandleOpponentDisconnectTimerStarted()
        {
            var turnTimerConfig = TurnTimerConfigService.GetConfig();
            // The config value is divided by 1000 before it is passed on as the show delay, so
            // 3000 becomes 3.
            var spinnerDelayInSeconds = turnTimerConfig.WaitForOpponentSpinnerDelay / 1000;
            View.ShowWaitingForOpponentToReconnectDialog(spinnerDelayInSeconds);
        }

        private void HandleHideDialogs()
        {
            View.HideAllDialogs();
        }

        private void HandlePressedQuit()
        {
            // Quitting clears both dialogs, then dispatches ConcedeForOpponentSignal; the press
            // triggers nothing else here.
            View.HideAllDialogs();
            ConcedeSignal.Dispatch();
        }
    }
}
