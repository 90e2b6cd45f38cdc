/*
 * Parameterless signal dispatched when the opponent disconnect timer starts.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class OpponentDisconnectTimerStartSignal : Signal
    {
    }
}
