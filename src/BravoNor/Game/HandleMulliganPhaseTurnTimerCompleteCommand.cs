/*
 * Handles mulligan timer expiry for both players in one pass. If the game facade still reports the
 * local player as able to mulligan, ForceEndTurnSignal is dispatched. If it reports the opponent
 * as able to mulligan, the wait-for-opponent signal is dispatched. Either signal, both or neither
 * may fire, always in that order. The state machine then receives MulliganTimerComplete in every
 * case.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class MulliganPhaseTurnTimerCompleteSignal : strange.extensions.signal.impl.Signal<TurnTimerParameters> { }
    
    public class HandleMulliganPhaseTurnTimerCompleteCommand : HeroesCommand {

        [Inject] public GameModel GameModel { private get; set; }
        [Inject] public GameFacadeDecider GameFacadeDecider { private get; set; }
        [Inject] public ForceEndTurnSignal ForceEndTurnSignal { private get; set; }
        [Inject] public WaitForDisconnectedOpponentSignal WaitForOpponentSignal { private get; set; }
        [Inject] public PvpStateMachine StateMachine { private get; set; }

        public override void Execute()
        {
            ForceEndMulliganForLocalPlayerIfNeeded();
            WaitForOpponentIfNeeded();
            
            StateMachine.Event(PvpEvent.MulliganTimerComplete);
        }

        private void ForceEndMulliganForLocalPlayerIfNeeded()
        {
            var localPlayerNeedsToMulligan = LocalPlayerNeedsToMulligan();
            if (localPlayerNeedsToMulligan)
            {
                ForceEndTurnSignal.Dispatch();
            }
        }

        private void WaitForOpponentIfNeeded()
        {
            
            var opponentNeedsToMulligan = OpponentPlayerNeedsToMulligan();
            if (opponentNeedsToMulligan)
            {
                WaitForOpponentSignal.Dispatch();
            }
        }

        private bool LocalPlayerNeedsToMulligan()
        {
            return PlayerNeedsToMulligan(GameModel.LocalPlayerId);
        }

        private bool OpponentPlayerNeedsToMulligan()
        {
            return PlayerNeedsToMulligan(GameModel.OpponentPlayerId);
        }

        /// <summary>
        /// "Needs to mulligan" here means only that the facade still lists the player as one that
        /// can mulligan.
        /// </summary>
        private bool PlayerNeedsToMulligan(int playerId)
        {
            var gameFacade = GameFacadeDecider.GetGameFacade();
            var playerWantsToMulligan = gameFacade.IsPlayerThatCanMulligan(playerId);
            return playerWantsToMulligan;
        }
    }
}
