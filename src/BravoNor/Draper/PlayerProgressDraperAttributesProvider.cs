/*
 * Produces Draper targeting attributes from player progress: how many plant and zombie progression
 * nodes have been won, the last hero id, the total PvE win count, and whether the stinger event is
 * finished. All values are strings. Counts come from ProgressionUtility and PvEProgressTracker,
 * which are queried again on every GetAttributes call.
 */
using System.Collections.Generic;
using BravoNor.Game;
using BravoNor.Progression;

namespace BravoNor.Draper
{
    public class PlayerProgressDraperAttributesProvider : DraperAttributesProviderInterface
    {
        private const string FTUE_PROGRESSION_NAME = "FTUE";

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }
        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }
        [Inject]
        public GameConfigUtils GameConfigUtils { private get; set; }

        /// <summary>
        /// bool.ToString gives "True" or "False" for StingerEventFinished.
        /// </summary>
        public virtual Dictionary<string, string> GetAttributes()
        {
            return new Dictionary<string, string>
            {
                { "HighPlantNode", GetCountOfPlantNodesCompleted().ToString() },
                { "HighZombieNode", GetCountOfZombieNodesCompleted().ToString() },
                { "LastHero", GetLastUsedHeroId() },
                { "TotPvEWins", ProgressionUtility.GetPvEWonGameCount().ToString() },
                { "StingerEventFinished", HasFinishedStingerEvent().ToString() },
            };
        }

        private int GetCountOfPlantNodesCompleted()
        {
            return GetCountOfNodesCompleted(GetAllPlantProgressionNodes());
        }

        private int GetCountOfZombieNodesCompleted()
        {
            return GetCountOfNodesCompleted(GetAllZombieProgressionNodes());
        }

        /// <summary>
        /// Compares the number of won stinger nodes with the number of stinger progression names.
        /// With two names and two won nodes it yields true.
        /// </summary>
        private bool HasFinishedStingerEvent()
        {
            return GetCountOfNodesCompleted(GetAllStingerEventProgressionNodes()) == ProgressionUtility.GetStingerEventProgressionNames().Count;
        }

        private int GetCountOfNodesCompleted(IEnumerable<ProgressionNode> nodes)
        {
            int count = 0;
            foreach (var node in nodes)
            {
                if (HasWonNode(node.ProgressionId, node.NodeIndex))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// A node counts as completed once it has at least one recorded win, regardless of losses.
        /// </summary>
        private bool HasWonNode(int progressionId, int nodeIndex)
        {
            return PvEProgressTracker.GetWins(progressionId, nodeIndex) > 0;
        }

        private IEnumerable<ProgressionNode> GetAllPlantProgressionNodes()
        {
            return GetAllProgressionNodes(ProgressionUtility.GetPlantProgressionNames());
        }

        private IEnumerable<ProgressionNode> GetAllZombieProgressionNodes()
        {
            return GetAllProgressionNodes(ProgressionUtility.GetZombieProgressionNames());
        }

        private IEnumerable<ProgressionNode> GetAllStingerEventProgressionNodes()
        {
            return GetAllProgressionNodes(ProgressionUtility.GetStingerEventProgressionNames());
        }

        /// <summary>
        /// Lazily flattens the nodes of each named progression, in name order. Nothing is fetched
        /// until the caller enumerates.
        /// </summary>
        private IEnumerable<ProgressionNode> GetAllProgressionNodes(IEnumerable<string> progressionNames)
        {
            foreach (string progressionName in progressionNames)
            {
                List<ProgressionNode> progressionNodes = ProgressionUtility.GetProgressionNodesForProgressionName(progressionName);
                foreach (var node in progressionNodes)
                {
                    yield return node;
                }
            }
        }

        /// <summary>
        /// A missing hero id becomes the text "&lt;null&gt;", so the attribute value is never null.
        /// </summary>
        private string GetLastUsedHeroId()
        {
            return GameConfigUtils.GetPlayerHeroId() ?? "<null>";
        }
    }
}
