/*
 * Reacts to the main-phase turn timer running out. For the opponent's timer it acts like the
 * interrupt-phase handler: the state machine gets OpponentTurnTimerComplete and a
 * wait-for-opponent signal follows. For the local player's timer it forces the turn to end, except
 * when an interrupt phase is open for the opponent and the local player is the one holding the
 * turn timer.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class MainPhaseTurnTimerCompleteSignal : strange.extensions.signal.impl.Signal<TurnTimerParameters> { }
    
    public class HandleMainPhaseTurnTimerCompleteCommand : HeroesCommand {

        [Inject] public TurnTimerParameters TimerParameters { private get; set; }
        [Inject] public GameModel GameModel { private get; set; }
        [Inject] public EntityUtils EntityUtils { private get; set; }
        [Inject] public GameStateUtils GameStateUtils { private get; set; }
        [Inject] public ForceEndTurnSignal ForceEndTurnSignal { private get; set; }
        [Inject] public PvpStateMachine StateMachine { private get; set; }
        [Inject] public WaitForDisconnectedOpponentSignal WaitForOpponentSignal { private get; set; }

        public override void Execute()
        {
            if (TimerParameters.IsForLocalPlayer)
            {
                var stillInInterruptPhaseForLocalPlayersTurn = AreStillInInterruptPhaseForLocalPlayersTurn();
                if (!stillInInterruptPhaseForLocalPlayersTurn)
                {
                    ForceEndTurnSignal.Dispatch();
                }
            }
            else
            {
                StateMachine.Event(PvpEvent.OpponentTurnTimerComplete);
                WaitForOpponentSignal.Dispatch();
            }
        }

        /// <summary>
        /// Returns true only when both conditions hold: the game is in an interrupt phase for the
        /// opponent's id, and the local player holds the turn timer. Every other case returns
        /// false, which lets the forced end of turn go ahead.
        /// </summary>
        private bool AreStillInInterruptPhaseForLocalPlayersTurn()
        {
            var inInterruptPhaseForOpponentsTurn = GameStateUtils.IsInterruptPhaseFor(GameModel.OpponentPlayerId);
            if (inInterruptPhaseForOpponentsTurn)
            {
                var isPlayerWithTurnTimer = EntityUtils.IsPlayerWithTurnTimer(GameModel.LocalPlayerId);
                return isPlayerWithTurnTimer;
            }
            return false;
        }
    }
}
