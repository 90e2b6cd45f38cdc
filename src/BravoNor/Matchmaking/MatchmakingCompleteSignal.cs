/*
 * Signal with no payload; listeners receive only the dispatch itself.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingCompleteSignal : Signal
    {
    }
}
