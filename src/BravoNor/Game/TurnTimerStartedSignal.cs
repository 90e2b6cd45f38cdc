/*
 * Signal carrying the parameters and the TurnTimer of a timer that has just started;
 * StartTurnTimerAnimation dispatches it after calling Start.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class TurnTimerStartedSignal : Signal<TurnTimerParameters, TurnTimer>
    {
        
    }
}
