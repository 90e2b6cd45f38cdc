/*
 * State machine over PvpState and PvpEvent that logs every event on the PVP channel as old state,
 * event and resulting state. For example: "Playing, OpponentTurnTimerComplete,
 * WaitingForOpponentToReconnect".
 */
using BravoNor.Utilities;
using UnityEngine;
using BravoNor.Engine;

namespace BravoNor.Game
{    
    public class PvpStateMachine : GenericStateMachine<PvpState,PvpEvent>
    {
        [Inject]
        public ChannelLogger Logger { private get; set; }
        
        public override void Event(PvpEvent stateEvent)
        {
            var oldState = CurrentState;
            base.Event(stateEvent);
            
            var message = $"PvpStateMachine: {oldState}, {stateEvent}, {CurrentState}";
            Logger.LogDebug("PVP", message);
        }
    }
}
