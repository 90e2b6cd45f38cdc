/*
 * Signal carrying a reward presentation, a completion action and how the screen is presented.
 */
using System;
using strange.extensions.signal.impl;

namespace BravoNor.GameOver
{
    public class ShowGameOverRewardsScreenSignal : Signal<RewardPresentation, Action, ShowGameOverRewardsPresentationType>
    {
    }
}
