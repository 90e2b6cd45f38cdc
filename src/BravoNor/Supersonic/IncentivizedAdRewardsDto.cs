/*
 * Wraps the list of reward entries returned by the ad reward check. ToString returns <null> for a
 * missing list and otherwise puts each entry in brackets on its own line.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace BravoNor.Supersonic
{
    [ExcludeFromCodeCoverage]
    public class IncentivizedAdRewardsDto
    {
        public List<IncentivizedAdRewardDto> rewards;

        public override string ToString()
        {
            if (rewards == null)
            {
                return "<null>";
            }

            var stringBuilder = new StringBuilder();
            foreach (var reward in rewards)
            {
                stringBuilder.AppendLine(string.Format("[{0}],", reward));
            }
            return string.Format("IncentivizedAdRewardsDto [rewards={0}]", stringBuilder.ToString().TrimEnd(',') );
        }
    }
}
