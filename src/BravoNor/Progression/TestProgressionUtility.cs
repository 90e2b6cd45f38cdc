/*
 * Provides a ProgressionUtility whose members do nothing and return fixed defaults: null for nodes
 * and lists, 0 for counts and indexes, false for every check, and an empty string for the prefab
 * path. This lets code that depends on ProgressionUtility run without any progression data.
 */
using System.Collections.Generic;

namespace BravoNor.Progression
{
    public class TestProgressionUtility : ProgressionUtility
    {
        public void Init()
        {
        }

        public IEnumerable<string> GetPlantProgressionNames()
        {
            // Enumerable results are null rather than empty, so a caller that runs foreach over
            // one directly throws NullReferenceException.
            return null;
        }

        public IEnumerable<string> GetZombieProgressionNames()
        {
            return null;
        }

        public int GetTotalNodeCount(Engine.FactionType forFaction)
        {
            return 0;
        }

        /// <summary>
        /// Every node reports index 0, so callers comparing indexes see every node as the first.
        /// </summary>
        public int GetNodeIndex(ProgressionNode progressionNode)
        {
            return 0;
        }
        public bool InFtueProgression()
        {
            return false;
        }

        public bool InZombieFtue()
        {
            return false;
        }

        public bool InPlantProgression(string progressionName)
        {
            return false;
        }

        public List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName)
        {
            return null;
        }

        /// <summary>
        /// The three config setters change nothing.
        /// </summary>
        public void SetGameConfigWithFtueProgression()
        {
        }

        public void SetGameConfigForNextZombieProgression()
        {
        }

        public void SetGameConfigForNextPlantProgression()
        {
        }

        public ProgressionNode GetCurrentZombieProgressionNode()
        {
            return null;
        }

        public ProgressionNode GetCurrentPlantProgressionNode()
        {
            return null;
        }

        public PlantFtueProgress GetPlantFtueProgress()
        {
            // Returns the enum's zero value, whichever member that is. A switch over the result,
            // like the one after the splash screen, takes whichever branch matches it.
            return default(PlantFtueProgress);
        }

        public bool HasCompletedPlantFtue()
        {
            return false;
        }

        public bool HasAccessToLandingScreen()
        {
            return false;
        }

        public bool HasNextBattleInCurrentProgression()
        {
            return false;
        }

        public List<ProgressionNode> GetAllProgressionNodes()
        {
            return null;
        }

        public List<ProgressionNode> GetPlantProgressionNodes()
        {
            return null;
        }

        public List<ProgressionNode> GetZombieProgressionNodes()
        {
            return null;
        }

        public ProgressionNode GetFirstPostFTUENode()
        {
            return null;
        }

        public int GetAlmanacUnlockCount()
        {
            return 0;
        }

        public int GetCompletedGameCount()
        {
            // All game counters read as zero, as they would for a user with no games.
            return 0;
        }
        public int GetPvEWonGameCount()
        {
            return 0;
        }

        public string GetPrefabPathForCurrentProgression()
        {
            // Returns an empty string rather than null, unlike the other reference-type results.
            return string.Empty;
        }
        
        public ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode)
        {
            return null;
        }

        public void SetGameConfigWithStingerEventProgression()
        {
        }

        public IList<string> GetStingerEventProgressionNames()
        {
            return null;
        }
    }
}
