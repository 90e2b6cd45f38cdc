/*
 * Serializable pairing of an ad reward with its integer selection weight.
 */
using System;

namespace BravoNor.Supersonic
{
    [Serializable]
    public class AdWeightedRewardItemDto
    {
        public int weight;
        public AdRewardItemDto reward;
    }
}
