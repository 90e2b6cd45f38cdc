/*
 * Supplies the table of weighted reward items for ad rewards.
 */
using System.Collections.Generic;

namespace BravoNor.Supersonic
{
    public interface IIncentivizedAdsRewardTableProvider
    {
        List<AdWeightedRewardItemDto> GetAdRewardTable();
    }
}
