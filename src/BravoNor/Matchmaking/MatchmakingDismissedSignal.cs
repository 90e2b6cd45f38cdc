/*
 * Signal with no payload, dispatched to its listeners without arguments.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingDismissedSignal : Signal
    {
    }
}
