/*
 * Parameterless signal with no payload; the dispatch itself is the whole message.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Game
{
    public class SetGameToInProgressSignal : Signal
    {
    }
}
