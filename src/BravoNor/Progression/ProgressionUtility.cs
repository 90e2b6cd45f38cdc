/*
 * Queries and sets up PvE progression. It lists the plant, zombie and stinger event progression
 * names and nodes, and finds the current, next and first post-tutorial nodes. It also reports
 * tutorial state, landing screen access and game counts, and the SetGameConfig calls prepare the
 * game config for tutorial, plant, zombie or stinger event progressions.
 */
using BravoNor.Core.Data;
using BravoNor.Engine;
using System.Collections.Generic;

namespace BravoNor.Progression
{
    public interface ProgressionUtility
    {
        void Init();
        IEnumerable<string> GetPlantProgressionNames();
        IEnumerable<string> GetZombieProgressionNames();
        /// <summary>
        /// Counts the nodes for one faction, while GetNodeIndex gives the position of a single
        /// node.
        /// </summary>
        int GetTotalNodeCount( FactionType forFaction );
        int GetNodeIndex( ProgressionNode progressionNode );
        bool InFtueProgression();
        bool InZombieFtue();
        bool InPlantProgression( string progressionName );
        List<ProgressionNode> GetProgressionNodesForProgressionName( string progressionName );
        void SetGameConfigWithFtueProgression();
        void SetGameConfigForNextZombieProgression();
        void SetGameConfigForNextPlantProgression();
        ProgressionNode GetCurrentZombieProgressionNode();
        ProgressionNode GetCurrentPlantProgressionNode();
        PlantFtueProgress GetPlantFtueProgress();
        bool HasCompletedPlantFtue();

        bool HasAccessToLandingScreen();
        bool HasNextBattleInCurrentProgression();

        List<ProgressionNode> GetAllProgressionNodes();
        List<ProgressionNode> GetPlantProgressionNodes();
        List<ProgressionNode> GetZombieProgressionNodes();

        ProgressionNode GetFirstPostFTUENode();

        int GetAlmanacUnlockCount();
        int GetCompletedGameCount();
        int GetPvEWonGameCount();

        /// <summary>
        /// Takes a node and returns a node, the one that follows it in its progression.
        /// </summary>
        ProgressionNode GetNextProgressionNode( ProgressionNode progressionNode);

        void SetGameConfigWithStingerEventProgression();

        IList<string> GetStingerEventProgressionNames();
    }
}
