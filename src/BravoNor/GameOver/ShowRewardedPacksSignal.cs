/*
 * Parameterless signal that RewardsCoordinator dispatches to request display of the FTUE reward
 * packs.
 */
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowRewardedPacksSignal : Signal
    {
    }
}
