/*
 * When the interrupt-phase turn timer runs out, this ends the turn if the timer belongs to the
 * local player by dispatching ForceEndTurnSignal. If the timer belongs to the opponent, it sends
 * OpponentTurnTimerComplete to the PvP state machine and then dispatches the
 * wait-for-disconnected-opponent signal.
 */
using BravoNor.Application;

namespace BravoNor.Game
{
    public class InterruptPhaseTurnTimerCompleteSignal : strange.extensions.signal.impl.Signal<TurnTimerParameters> { }

    public class HandleInterruptPhaseTurnTimerCompleteCommand : HeroesCommand {

        [Inject] public TurnTimerParameters TimerParameters { private get; set; }
        [Inject] public ForceEndTurnSignal ForceEndTurnSignal { private get; set; }
        [Inject] public PvpStateMachine StateMachine { private get; set; }
        [Inject] public WaitForDisconnectedOpponentSignal WaitForOpponentSignal { private get; set; }

        public override void Execute()
        {
            if (TimerParameters.IsForLocalPlayer)
            {
                ForceEndTurnSignal.Dispatch();
            }
            else
            {
                StateMachine.Event(PvpEvent.OpponentTurnTimerComplete);
                WaitForOpponentSignal.Dispatch();
            }
        }
    }
}
