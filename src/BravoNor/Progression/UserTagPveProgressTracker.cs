/*
 * Stores per-node PvE win and loss counts as dynamic user tags keyed by progression id and node
 * index. Recording adds 1 to a tag and does not save; Save has to be called separately. Clearing
 * subtracts each current count to bring it back to zero, then saves. A debug dump lists every
 * nonzero count across all progression nodes.
 */
using System.Text;
using BravoNor.CopernicusEvents;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.Identity;

namespace BravoNor.Progression
{
    public class UserTagPveProgressTracker : PvEProgressTracker
    {
        [Inject]
        public UserService UserService { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        public void RecordWin(int progressionId, int nodeIndex)
        {
            UserService.Tag(DynamicTagType.PveProgressWins, TagIdForProgressionNode(progressionId, nodeIndex), 1);
        }

        private static string TagIdForProgressionNode(int progressionId, int nodeIndex)
        {
            // The tag id joins the two numbers with a dash: progression 3 and node 2 give "3-2".
            return progressionId + "-" + nodeIndex;
        }

        public void RecordLoss(int progressionId, int nodeIndex)
        {
            UserService.Tag(DynamicTagType.PveProgressLosses, TagIdForProgressionNode(progressionId, nodeIndex), 1);
        }

        /// <summary>
        /// Reads the stored win count for the node's tag id; GetLosses does the same for losses.
        /// </summary>
        public int GetWins(int progressionId, int nodeIndex)
        {
            return UserService.GetTagValue(DynamicTagType.PveProgressWins, TagIdForProgressionNode(progressionId, nodeIndex));
        }

        public int GetLosses(int progressionId, int nodeIndex)
        {
            return UserService.GetTagValue(DynamicTagType.PveProgressLosses, TagIdForProgressionNode(progressionId, nodeIndex));
        }

        public void ClearAllProgress()
        {
            // Null entries in the node list are skipped, and a single Save follows the whole loop.
            foreach (var progressionNode in ProgressionUtility.GetAllProgressionNodes())
            {
                if (null == progressionNode)
                {
                    continue;
                }
                ZeroProgressForProgressionNode(progressionNode.ProgressionId, progressionNode.NodeIndex);
            }
            UserService.Save();
        }

        public void ClearProgressForProgressionNode(int progressionId, int nodeIndex)
        {
            ZeroProgressForProgressionNode(progressionId, nodeIndex);
            UserService.Save();
        }

        /// <summary>
        /// Counts are changed by adding, so zeroing tags the negated current value: 4 wins are
        /// tagged with -4. Zero counts are left alone.
        /// </summary>
        private void ZeroProgressForProgressionNode(int progressionId, int nodeIndex)
        {
            var wins = GetWins(progressionId, nodeIndex);
            if (wins != 0)
            {
                UserService.Tag(DynamicTagType.PveProgressWins, TagIdForProgressionNode(progressionId, nodeIndex), -wins);
            }

            var losses = GetLosses(progressionId, nodeIndex);
            if (losses != 0)
            {
                UserService.Tag(DynamicTagType.PveProgressLosses, TagIdForProgressionNode(progressionId, nodeIndex), -losses);
            }
        }

        public void Save()
        {
            UserService.Save();
        }

        public void DumpProgressToLog()
        {
            // LogDebug receives the method itself, not a string, so building the text is left to
            // the logger.
            ChannelLogger.LogDebug("PVE", DumpProgressToString);
        }

        private string DumpProgressToString()
        {
            var progressText = new StringBuilder("Local PvE Progress:");
            foreach (var progressionNode in ProgressionUtility.GetAllProgressionNodes())
            {
                if (null == progressionNode)
                {
                    continue;
                }
                var count = GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex);
                if (count != 0)
                {
                    // Only the progression id is printed, so nodes from the same progression
                    // produce lines that look alike, such as "ProgressionID: 3 wins: 4".
                    progressText.Append("\nProgressionID: ").Append(progressionNode.ProgressionId).Append(" wins: ").Append(count);
                }

                // The same variable holds the losses here.
                count = GetLosses(progressionNode.ProgressionId, progressionNode.NodeIndex);
                if (count != 0)
                {
                    progressText.Append("\nProgressionID: ").Append(progressionNode.ProgressionId).Append(" losses: ").Append(count);
                }
            }
            return progressText.ToString();
        }
    }
}
