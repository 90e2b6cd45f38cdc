/*
 * Win and loss records grouped by progression id and then by node index, with a ToString that
 * renders them as indented lines.
 */
using System.Collections.Generic;
using System.Text;

namespace BravoNor.Engine.Data
{
    public class ProgressionData
    {
        // Progression Id -> Progression Record
        public readonly Dictionary<int, ProgressionNodeRecord> ProgressionNodeRecords = new Dictionary<int, ProgressionNodeRecord>();

        public override string ToString()
        {
            StringBuilder sbProgressionString = new StringBuilder("progressionData:\n");
            // An empty map prints the header followed by " Empty"; otherwise there is one line per
            // progression id and one more-indented line per node.
            if (ProgressionNodeRecords.Count == 0)
                sbProgressionString.Append(" Empty");

            // For example, progression 3 whose node 0 has 2 wins and 1 loss prints "
            // progressionId: 3" and then "  nodeIndex: 0 wins: 2 losses: 1".
            foreach (int progressionId in ProgressionNodeRecords.Keys)
            {
                sbProgressionString.Append(" progressionId: ").Append(progressionId).Append("\n");

                ProgressionNodeRecord progressionNodeRecord = ProgressionNodeRecords[progressionId];

                foreach (int nodeIndex in progressionNodeRecord.NodeRecords.Keys)
                {
                    NodeWinLossRecord nodeWinLossRecord = progressionNodeRecord.NodeRecords[nodeIndex];

                    sbProgressionString.Append("  nodeIndex: ").Append(nodeIndex);
                    sbProgressionString.Append(" wins: ").Append(nodeWinLossRecord.Wins);
                    sbProgressionString.Append(" losses: ").Append(nodeWinLossRecord.Losses).Append("\n");
                }
            }

            return sbProgressionString.ToString();
        }
    }
}
