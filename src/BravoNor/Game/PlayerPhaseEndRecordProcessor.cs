/*
 * Turns a player phase end record into a TurnEnded event on the PvP state machine. The record's
 * contents are not read.
 */
using BravoNor.Engine;
using BravoNor.Engine.Records;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class PlayerPhaseEndRecordProcessor
    {
        [Inject]
        public PvpStateMachine PvpStateMachine { private get; set; }

        public void ProcessRecord(PlayerPhaseEndRecord record) {
            PvpStateMachine.Event(PvpEvent.TurnEnded);
        }
    }
}
