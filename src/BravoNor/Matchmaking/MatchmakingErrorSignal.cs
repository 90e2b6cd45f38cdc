/*
 * Signal whose listeners receive a single string argument when dispatched.
 */
using strange.extensions.signal.impl;

namespace BravoNor.Matchmaking
{
    public class MatchmakingErrorSignal : Signal<string>
    {
    }
}
