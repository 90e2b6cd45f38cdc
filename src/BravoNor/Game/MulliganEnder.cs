/*
 * Ends the local player's mulligan phase. It first advances the PvP state machine with
 * SentPlayerMulligan, then dispatches EndMulliganSignal with the local player id.
 */
using BravoNor.Core.Utilities;

namespace BravoNor.Game
{
    public class MulliganEnder
    {
        [Inject]
        public GameModel GameModel { private get; set; }

        [Inject]
        public EndMulliganSignal EndMulliganSignal { private get; set; }

        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }
        
        public void EndMulligans ()
		{
            PvpStateMachine.Event(PvpEvent.SentPlayerMulligan);
            EndMulliganSignal.Dispatch( GameModel.LocalPlayerId );
		}
    }
}
