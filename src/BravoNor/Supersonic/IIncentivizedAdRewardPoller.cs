/*
 * Polls for rewards for one placement and reports the rewards or an error message through its two
 * events.
 */
using System;
using System.Collections.Generic;
using BravoNor.GameOver;

namespace BravoNor.Supersonic
{
    public interface IIncentivizedAdRewardPoller
    {
        event Action<IList<Rewards>> RewardsReceived;
        event Action<string> ErrorOccurred;
        void BeginPollForRewards(SupersonicPlacement placement);
    }
}
