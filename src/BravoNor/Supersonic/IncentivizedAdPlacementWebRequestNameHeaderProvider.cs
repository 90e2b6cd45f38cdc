/*
 * Web request header provider that adds X-Pvzh-Placement-Name with the string given at
 * construction; the reward poller passes the placement's reward name. Adding to a dictionary that
 * already holds this header throws.
 */
using System.Collections.Generic;
using BravoNor.Multiplayer.Networking;

namespace BravoNor.Supersonic
{
    public class IncentivizedAdPlacementWebRequestNameHeaderProvider : WebRequestHeaderProvider
    {
        public const string HEADER_NAME = "X-Pvzh-Placement-Name";

        private readonly string RewardName;

        public IncentivizedAdPlacementWebRequestNameHeaderProvider(string rewardName)
        {
            RewardName = rewardName;
        }

        public void AddHeaders(Dictionary<string, string> headerDictionary)
        {
            headerDictionary.Add(HEADER_NAME, RewardName);
        }
    }
}
