/*
 * Registers the transitions of the PvP state machine when a game starts. Each entry pairs a source
 * state and an event with a target state and a PvpStateChangeHandler action. The tables cover the
 * mulligan phase (including waiting for the server to confirm mulligans), the reconnect wait, the
 * opponent-disconnected state and normal play. Two global entries send game end and errors to
 * their own states.
 */
using BravoNor.Utilities;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using BravoNor.Application;

namespace BravoNor.Game
{
    public class SetupPvpStateMachineCommand : HeroesCommand
    {
        [Inject]
        public PvpStateMachine StateMachine { private get; set; }

        [Inject]
        public PvpStateChangeHandler StateChangeHandler { private get; set; }

        public override void Execute()
        {
            // Each helper registers entries for its own source states, and within a helper every
            // event differs, so no state and event pair is added twice through AddEventHandler.
            AddMulliganingTransitions();
            AddOpponentMulliganingTransitions();
            AddPlayerMulliganingTransitions();
            AddWaitingForOpponentToReconnectTransitions();
            AddOpponentDisconnectedTransitions();
            AddPlayingTransitions();
            AddGameOverTransitions();
            AddErrorTransitions();
            AddWaitingOnMulligansFromServerTransitions();
        }

        private void AddWaitingOnMulligansFromServerTransitions()
        {
            // When the mulligan timer runs out while waiting on the server, nothing changes on
            // screen. The state still records it, so a later PlayerMulligan from the timer-is-up
            // state runs ResumeNormalPlay instead of the no-op.
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServer, PvpEvent.MulliganTimerComplete,
                PvpState.WaitingOnMulligansFromServerAndTimerIsUp, StateChangeHandler.NullHandler);
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServer, PvpEvent.PlayerMulligan,
                PvpState.Playing, StateChangeHandler.NullHandler); // Message poller will handle Resume Normal Play
            
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndTimerIsUp,
                PvpEvent.PlayerMulligan, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            AddWaitingOnMulligansFromServerAndOpponentAndTurnTimerIsComplete();
            AddWaitingOnMulligansFromServerAndOpponent();
        }
        
        /// <summary>
        /// Both sides still owe a mulligan and the turn timer is done. If the player's mulligan
        /// arrives first, the machine moves to WaitingForOpponentToReconnect and starts the
        /// reconnect timer. If the opponent's arrives first, the view is reset and the state falls
        /// back to waiting on the server with the timer up.
        /// </summary>
        private void AddWaitingOnMulligansFromServerAndOpponentAndTurnTimerIsComplete()
        {
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndOpponentAndTurnTimerComplete,
                PvpEvent.PlayerMulligan, PvpState.WaitingForOpponentToReconnect,
                StateChangeHandler.StartDelayForOpponentReconnect);
            
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndOpponentAndTurnTimerComplete,
                PvpEvent.OpponentMulligan, PvpState.WaitingOnMulligansFromServerAndTimerIsUp,
                StateChangeHandler.ResumeNormalPlay);
            //We don't need a state for opponent mulligan, since we will know the server timer is up
        }

        /// <summary>
        /// Reached when this player sends a mulligan from Mulliganing. For example,
        /// SentPlayerMulligan shows the mulligan wait view and lands here. OpponentMulligan then
        /// hides it via ResumeNormalPlay and moves to WaitingOnMulligansFromServer, and
        /// PlayerMulligan from there goes to Playing with no action.
        /// </summary>
        private void AddWaitingOnMulligansFromServerAndOpponent()
        {
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndOpponent,
                PvpEvent.MulliganTimerComplete, PvpState.WaitingOnMulligansFromServerAndOpponentAndTurnTimerComplete,
                StateChangeHandler.StartDelayForOpponentReconnect);
            
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndOpponent,
                PvpEvent.OpponentMulligan, PvpState.WaitingOnMulligansFromServer,
                StateChangeHandler.ResumeNormalPlay); //MPoller can handle hiding the OpponentMulligan UI
            
            StateMachine.AddEventHandler(PvpState.WaitingOnMulligansFromServerAndOpponent,
                PvpEvent.PlayerMulligan, PvpState.OpponentMulliganing, StateChangeHandler.NullHandler);
        }

        /// <summary>
        /// Start of the mulligan phase, entered from Playing on StartMulligans. If this player's
        /// mulligan is sent or received first, the wait view is shown. If the timer runs out first,
        /// the reconnect timer starts and the state still waits on both the server and the
        /// opponent.
        /// </summary>
        private void AddMulliganingTransitions()
        {
            StateMachine.AddEventHandler(PvpState.Mulliganing,
                PvpEvent.MulliganTimerComplete, PvpState.WaitingOnMulligansFromServerAndOpponentAndTurnTimerComplete,
                StateChangeHandler.StartDelayForOpponentReconnect);
            
            StateMachine.AddEventHandler(PvpState.Mulliganing,
                PvpEvent.SentPlayerMulligan, PvpState.WaitingOnMulligansFromServerAndOpponent,
                StateChangeHandler.StartWaitingForOpponentToMulligan);
            
            StateMachine.AddEventHandler(PvpState.Mulliganing,
                PvpEvent.PlayerMulligan, PvpState.OpponentMulliganing,
                StateChangeHandler.StartWaitingForOpponentToMulligan);
            
            StateMachine.AddEventHandler(PvpState.Mulliganing,
                PvpEvent.OpponentMulligan, PvpState.PlayerMulliganing,
                StateChangeHandler.ResumeNormalPlay); //Since the opp mulled and we haven't, we wanna return to my mulligan screen
        }

        /// <summary>
        /// Only the opponent's mulligan is outstanding. If it arrives, play resumes; if the timer
        /// expires first, the machine goes to WaitingForOpponentToReconnect.
        /// </summary>
        private void AddOpponentMulliganingTransitions()
        {
            StateMachine.AddEventHandler(PvpState.OpponentMulliganing,
                PvpEvent.OpponentMulligan, PvpState.Playing,
                StateChangeHandler.ResumeNormalPlay); //Hide mulligan UI: Message Poller handles mulligan stuff

            StateMachine.AddEventHandler(PvpState.OpponentMulliganing,
                PvpEvent.MulliganTimerComplete, PvpState.WaitingForOpponentToReconnect,
                StateChangeHandler.StartDelayForOpponentReconnect);
        }

        /// <summary>
        /// Only this player's mulligan is outstanding here, and none of these entries starts the
        /// reconnect timer.
        /// </summary>
        private void AddPlayerMulliganingTransitions()
        {
            StateMachine.AddEventHandler(PvpState.PlayerMulliganing,
                PvpEvent.PlayerMulligan, PvpState.Playing, StateChangeHandler.ResumeNormalPlay); //MPoller handles unhiding UI
            
            StateMachine.AddEventHandler(PvpState.PlayerMulliganing,
                PvpEvent.SentPlayerMulligan, PvpState.WaitingOnMulligansFromServer,
                StateChangeHandler.NullHandler); //No UI change: We were waiting for the server's response anyway
            
            StateMachine.AddEventHandler(PvpState.PlayerMulliganing,
                PvpEvent.MulliganTimerComplete, PvpState.WaitingOnMulligansFromServerAndTimerIsUp,
                StateChangeHandler.NullHandler);//do nothing: we're already waiting for the response from the server
        }

        /// <summary>
        /// A turn end, an opponent mulligan, or a new or ending timer returns to Playing and clears
        /// the reconnect UI. Only the wait delay finishing moves on to OpponentDisconnected, where
        /// ShowOpponentDisconnected decides which side lost connection.
        /// </summary>
        private void AddWaitingForOpponentToReconnectTransitions()
        {
            StateMachine.AddEventHandler(PvpState.WaitingForOpponentToReconnect, PvpEvent.TurnEnded,
                PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.WaitingForOpponentToReconnect, PvpEvent.OpponentMulligan,
                PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.WaitingForOpponentToReconnect,
                PvpEvent.NewTimerAdded, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.WaitingForOpponentToReconnect,
                PvpEvent.TimerWillEnd, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.WaitingForOpponentToReconnect,
                PvpEvent.WaitForOpponentDelayComplete, PvpState.OpponentDisconnected,
                StateChangeHandler.ShowOpponentDisconnected);
        }

        /// <summary>
        /// Accepts the same four recovery events as the reconnect wait, so any of them restores
        /// play from either state.
        /// </summary>
        private void AddOpponentDisconnectedTransitions()
        {
            StateMachine.AddEventHandler(PvpState.OpponentDisconnected, PvpEvent.TurnEnded,
                PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.OpponentDisconnected,
                PvpEvent.NewTimerAdded, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
            
            StateMachine.AddEventHandler(PvpState.OpponentDisconnected,
                PvpEvent.TimerWillEnd, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);

            StateMachine.AddEventHandler(PvpState.OpponentDisconnected,
                PvpEvent.OpponentMulligan, PvpState.Playing, StateChangeHandler.ResumeNormalPlay);
        }

        private void AddPlayingTransitions()
        {
            StateMachine.AddEventHandler(PvpState.Playing, PvpEvent.StartMulligans,
                PvpState.Mulliganing, StateChangeHandler.NullHandler);
            
            // During normal play, the opponent running out their turn timer is what starts the
            // disconnect flow.
            StateMachine.AddEventHandler(PvpState.Playing, PvpEvent.OpponentTurnTimerComplete,
                PvpState.WaitingForOpponentToReconnect, StateChangeHandler.StartDelayForOpponentReconnect);
        }

        private void AddGameOverTransitions()
        {
            // Registered through the global handler call instead of for one source state;
            // StopEverything resets the view and clears all turn timers.
            StateMachine.AddGlobalEventHandler(PvpEvent.GameEnded,
                PvpState.GameOver, StateChangeHandler.StopEverything);
        }

        private void AddErrorTransitions()
        {
            StateMachine.AddGlobalEventHandler(PvpEvent.ErrorOccurred,
                PvpState.Error, StateChangeHandler.StopEverything);
            
            // In the Error state, GameEnded has its own entry; it also runs StopEverything but
            // names Playing as the next state.
            StateMachine.AddEventHandler(PvpState.Error, PvpEvent.GameEnded,
                PvpState.Playing, StateChangeHandler.StopEverything);
        }
    }
}
