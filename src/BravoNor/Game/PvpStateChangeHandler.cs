/*
 * Holds the actions the PvP state machine runs on its transitions. These start the
 * opponent-reconnect timer, show and hide the mulligan wait view, decide which side lost
 * connection, and restore normal play. Reconnect and disconnect dialogs are driven indirectly, by
 * dispatching signals that PvpDialogsViewMediator listens for. It also writes the opponent's
 * connectivity into the shared PvpModel.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Networking;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.Game
{
    public class PvpStateChangeHandler
    {
        [Inject]
        public OpponentDisconnectTimerRunner OpponentDisconnectTimerRunner { private get; set; }

        [Inject]
        public OpponentDisconnectedSignal OpponetDisconnectedSignal { private get; set; }

        [Inject]
        public HidePvpDialogsSignal HidePvpDialogsSignal { private get; set; }
        
        [Inject] 
        public WaitingOnMulligansViewController WaitingOnMulligansView { private get; set; }

        [Inject]
        public Multiplayer.Networking.PvpModel PvpModel { private get; set; }

        [Inject]
        public PvpMessagePoller MessagePoller { private get; set; }

        [Inject]
        public TurnTimerStack TurnTimers { private get; set; }

        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        [Inject]
        public NimbleNetwork Network { private get; set; }
        
        [Inject]
        public ChannelLogger Logger { private get; set; }
        
        public void StartDelayForOpponentReconnect()
        {
            OpponentDisconnectTimerRunner.StartTimer();
        }

        public void StartWaitingForOpponentToMulligan()
        {
            WaitingOnMulligansView.Show();
        }
        
        public void ShowOpponentDisconnected()
        {
            // If this client still receives messages and its network status is good, the opponent
            // is treated as disconnected. Otherwise the local player is treated as offline and the
            // error path runs. The mulligan wait view is hidden in both cases.
            if (CanReachServer())
            {
                HandleOpponentDisconnected();
            }
            else
            {
                HandlePlayerDisconnected();
            }
            
            WaitingOnMulligansView.Hide();
        }

        private bool CanReachServer()
        {
            // Poller failure is checked first; the network status is only queried when polling is
            // healthy.
            if (!IsReceivingMessages()) { return false; }

            if (IsDisconnected()) { return false; }
            
            return true;
        }

        private bool IsReceivingMessages()
        {
            var isPollingFailing = MessagePoller.IsFailing();
            
            Logger.LogDebug("PVP", "Message Poller Is Failing: " + isPollingFailing);

            return !isPollingFailing;
        }

        private bool IsDisconnected()
        {
            var networkStatus = Network.GetNetworkStatus();

            // The status is fetched only for the log; the result comes from IsNetworkStatusOk.
            Logger.LogDebug("PVP", "Network Status: " + networkStatus);
            
            return !Network.IsNetworkStatusOk();
        }

        private void HandleOpponentDisconnected()
        {
            PvpModel.OpponentConnectivity = Connectivity.NotConnected;
            Logger.LogDebug("PVP", "Opponent disconnected, Dispatching signal!");
            OpponetDisconnectedSignal.Dispatch();
        }

        private void HandlePlayerDisconnected()
        {
            // The opponent is marked connected because the failure is on this side. The loss goes
            // to GameStateUpdateHandler as a NETWORK_ERROR with a CouldNotConnectToServer
            // response.
            PvpModel.OpponentConnectivity = Connectivity.Connected;

            var error = new GameError(GameErrorCode.NETWORK_ERROR);
            var response = new ServerErrorResponseDto {
                ErrorDetail = "Player Disconnected",
                ErrorCode = ServerErrorResponseDto.ErrorCodes.CouldNotConnectToServer
            };
            GameStateUpdateHandler.HandleMessagePollError(error, response);
        }
        
        public void ResumeNormalPlay()
        {
            PvpModel.OpponentConnectivity = Connectivity.Connected;
            ReturnViewToNormalState();
        }

        private void ReturnViewToNormalState()
        {
            OpponentDisconnectTimerRunner.StopTimer();
            HidePvpDialogsSignal.Dispatch();
            WaitingOnMulligansView.Hide();
        }

        /// <summary>
        /// Runs on game end and on errors. Besides the view reset, it clears every turn timer.
        /// </summary>
        public void StopEverything()
        {
            ReturnViewToNormalState();
            TurnTimers.Clear();
        }
        
        /// <summary>
        /// No-op action for transitions that only change state.
        /// </summary>
        public void NullHandler() { }
    }
}
