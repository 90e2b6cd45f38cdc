/*
 * Parameterless signal named for the no-more-silver screen; it carries no data.
 */
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowNoMoreSilverRewardsScreenSignal : Signal
    {
    }
}
