/*
 * Builds the node and progression IDs that gameplay metrics report, starting from the injected
 * game config and switching to Daily Battle forms when the match type calls for it.
 */
using BravoNor.Game;

namespace BravoNor.CopernicusEvents
{
    public class DailyBattleMetricsIdsProvider
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public DailyBattle.DailyBattleUtility DailyBattleUtility { private get; set; }

        public const string BOTD_NODE_ID_PREFIX = "[botd] ";

        public virtual string GetNodeID()
        {
            string nodeID = GameConfig.ProgressionNode.NodeId;

            // This check looks only at the PvE mode. GetProgressionID also requires that the match
            // is not PvP.
            if (this.MatchType.GetPveMode() == PVE.PveMode.DailyBattle)
            {
                // For example, node "n1" becomes "[botd] n1".
                nodeID = BOTD_NODE_ID_PREFIX + nodeID;
            }

            return nodeID;
        }

        public const string DAILY_BATTLE_PROGRESSION_ID_FORMAT = "BOTD Cycle{0}_Day{1}";
        public virtual string GetProgressionID()
        {
            if (IsDailyBattleGame())
            {
                int battleIndex;
                DailyBattle.DailyBattleCycleConfig cycleConfig = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out battleIndex);
                // The battle index is shifted by one, so cycle Id 3 with index 0 gives "BOTD
                // Cycle3_Day1".
                return string.Format(DAILY_BATTLE_PROGRESSION_ID_FORMAT, cycleConfig.Id, battleIndex + 1);
            }

            // In every other case, the configured progression ID is reported as its string form.
            return GameConfig.ProgressionNode.ProgressionId.ToString();
        }

        private bool IsDailyBattleGame()
        {
            return !this.MatchType.IsPvp()
                    && this.MatchType.GetPveMode() == PVE.PveMode.DailyBattle;
        }
    }
}
