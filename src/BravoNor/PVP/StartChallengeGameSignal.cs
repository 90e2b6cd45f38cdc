/*
 * Signal carrying the ChallengeState for a challenge game to start.
 */
using IxlaRia;
using strange.extensions.signal.impl;

namespace BravoNor.PVP
{
    public class StartChallengeGameSignal : Signal<ChallengeState>
    {
    }
}
