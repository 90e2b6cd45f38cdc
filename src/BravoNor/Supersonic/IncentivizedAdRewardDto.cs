/*
 * One reward entry from the ad reward check: its type, counts of gems, silver and sparks, and
 * awarded packs. ToString prints the type and the three counts, showing a null type as <null>.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace BravoNor.Supersonic
{
    [ExcludeFromCodeCoverage]
    public class IncentivizedAdRewardDto
    {
        public string rewardType;
        public int gemsAwarded;
        public int silverAwarded;
        public int sparksAwarded;
        public List<IncentivizedAdPackRewardDto> packsAwarded;

        public override string ToString()
        {
            var dtoStringRepresentation = string.Format("IncentivizedAdRewardDto [rewardType={0}, gemsAwarded={1}, silverAwarded={2}, sparksAwarded={3}]",
                rewardType ?? "<null>", gemsAwarded, silverAwarded, sparksAwarded);

            return dtoStringRepresentation;
        }
    }
}
