/*
 * Input for the rewards screen: the title key, the reward data, and a callback to run when the
 * screen finishes.
 */
using System;

namespace BravoNor.GameOver
{
    public class GameOverRewardsViewContext
    {
        public string TitleLocKey;
        public RewardPresentation Rewards;
        public Action OnCompleteCallback;
    }
}
