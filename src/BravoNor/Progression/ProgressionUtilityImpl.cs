/*
 * Builds in-memory lists of PvE progression nodes from the progression configs when Init runs,
 * then answers queries about them from the tracker's per-node win and loss counts and from user
 * tags. Init must run before the other queries. It reads the FTUE progression, then walks the
 * plant and zombie chains, and the stinger event chain when that event is active, through each
 * config's next-progression link. The nodes go into per-group lists and a combined list, and
 * certain special nodes are remembered by progression name and index. The current node of a group
 * is its first node with zero wins, and several setters copy that node into the shared game
 * config. The plant FTUE stage comes from the FTUE position plus deck builder tutorial tags,
 * depending on a feature throttle.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Engine;
using BravoNor.Engine.Data;
using BravoNor.StingerEvent;

namespace BravoNor.Progression
{

    public class ProgressionUtilityImpl : ProgressionUtility
    {
        /// <summary>
        /// Each special node starts as NullObject and is replaced in CheckForSpecialProgressionNode
        /// when a node with the matching progression name and index is built. Slots that still
        /// equal NullObject after Init are logged as warnings.
        /// </summary>
        protected ProgressionNode FirstPlantProgressionNode = ProgressionNode.NullObject;
        protected static readonly string FTUEProgressionName = "FTUE";
		
        protected static readonly string FirstPlantProgressionName = "Campaign_Plant_001";
		
        protected static readonly string FirstZombieProgressionName = "Campaign_Zombie_001";
        protected ProgressionNode FirstZombieProgressionNode = ProgressionNode.NullObject;
        
        /// <summary>
        /// Both "earned" zombie slots point into the first plant progression, at indexes 3 and 4,
        /// not into a zombie progression.
        /// </summary>
        protected static readonly string FirstZombieEarnedProgressionName = "Campaign_Plant_001";
        protected static readonly int FirstZombieEarnedNodeIndex = 3;
        protected ProgressionNode FirstZombieEarnedProgressionNode = ProgressionNode.NullObject;
        
        protected static readonly string SecondZombieEarnedProgressionName = "Campaign_Plant_001";
        protected static readonly int SecondZombieEarnedNodeIndex = 4;
        protected ProgressionNode SecondZombieEarnedProgressionNode = ProgressionNode.NullObject;

        protected static readonly string SecondZombieHeroUnlockProgressionName = "Campaign_Zombie_002";
        protected static readonly int SecondZombieHeroUnlockNodeIndex = 0;
        protected ProgressionNode SecondZombieHeroUnlockProgressionNode = ProgressionNode.NullObject;
        
        protected static readonly string ThirdZombieHeroUnlockProgressionName = "Campaign_Zombie_003";
        protected static readonly int ThirdZombieHeroUnlockNodeIndex = 0;
        protected ProgressionNode ThirdZombieHeroUnlockProgressionNode = ProgressionNode.NullObject;
        
        protected static readonly string ThirdPlantHeroUnlockProgressionName = "Campaign_Plant_003";
        protected static readonly int ThirdPlantHeroUnlockNodeIndex = 0;
        protected ProgressionNode ThirdPlantHeroUnlockProgressionNode = ProgressionNode.NullObject;

        protected static readonly string StingerEventProgressionName = "StingerEvent";

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }
        [Inject]
        public Identity.UserService UserService { private get; set; }
        [Inject]
        public Game.GameConfig GameConfig { private get; set; }
        [Inject]
        public Core.Services.ProgressionDataService ProgressionDataService { private get; set; }
		[Inject]
		public Cheats.DebugConfig DebugConfig { private get; set; }
		[Inject]
		public ChannelLogger Logger { private get; set; }
		[Inject]
		public IStingerEventUtils StingerEventUtils { private get; set; }
        [Inject]
        public ThrottleLookup ThrottleLookup { private get; set; }

        /// <summary>
        /// Filled by Init. The public getters hand out these same list instances, so a caller that
        /// changes a returned list changes this state.
        /// </summary>
        private readonly List<ProgressionNode> FtueProgressionNodes = new List<ProgressionNode>();
        private readonly List<ProgressionNode> PlantProgressionNodes = new List<ProgressionNode>();
        private readonly List<ProgressionNode> ZombieProgressionNodes = new List<ProgressionNode>();
        /// <summary>
        /// Holds the FTUE nodes, then the plant nodes, then the zombie nodes, then the stinger
        /// nodes if the event is active at Init. This order decides the order of the name lookups
        /// and of the almanac count.
        /// </summary>
        private readonly List<ProgressionNode> AllProgressionNodes = new List<ProgressionNode>();
        private readonly List<string> PlantProgressionNames = new List<string>();
        private readonly List<string> ZombieProgressionNames = new List<string>();
        
        /// <summary>
        /// Stay empty when the stinger event is inactive during Init.
        /// </summary>
        private readonly List<ProgressionNode> StingerEventProgressionNodes = new List<ProgressionNode>();
        private readonly List<string> StingerEventProgressionNames = new List<string>();			

        public void Init()
        {
            // FTUE is read as a single progression, while the plant and zombie groups follow
            // NextProgression links from their first config.
            AddProgressionNodesForProgressionName(FtueProgressionNodes, FTUEProgressionName);
            AddProgressionNodesForProgressionChain(PlantProgressionNodes, PlantProgressionNames, FirstPlantProgressionName);
            AddProgressionNodesForProgressionChain(ZombieProgressionNodes, ZombieProgressionNames, FirstZombieProgressionName);

            if(StingerEventUtils.IsStingerEventActive())
            {
                AddProgressionNodesForProgressionChain(StingerEventProgressionNodes, StingerEventProgressionNames, StingerEventProgressionName);
            }

            AllProgressionNodes.AddRange(FtueProgressionNodes);
            AllProgressionNodes.AddRange(PlantProgressionNodes);
            AllProgressionNodes.AddRange(ZombieProgressionNodes);

            if(StingerEventUtils.IsStingerEventActive())
            {
                AllProgressionNodes.AddRange(StingerEventProgressionNodes);
            }

            // Runs after every group has been scanned, so only special slots that no group filled
            // are reported.
            LogNullObjectSpecialProgressionNodes();
        }
        
        /// <summary>
        /// Used by Init and also on demand by GetProgressionNodesForProgressionName for names that
        /// are not in the combined list.
        /// </summary>
        private void AddProgressionNodesForProgressionName(ICollection<ProgressionNode> progressionNodes, string progressionName)
        {
            ProgressionConfig progressionConfig = ProgressionDataService.GetProgressionConfig(progressionName);
            // A missing config is logged and no nodes are added.
            if (progressionConfig == null)
            {
                Logger.LogWarning("PVE", $"No progression by name: {progressionName} found");
                return;
            }

            AddProgressionNodesForProgression(progressionNodes, progressionName, progressionConfig);
        }

        private void AddProgressionNodesForProgression(ICollection<ProgressionNode> progressionNodes, string progressionName, ProgressionConfig progression)
        {
            for (int i = 0; i < progression.NodeIds.Count; i++)
            {
                // The last node of each progression is flagged as the boss; e.g. with 5 node ids,
                // index 4 is the boss, and the only node of a single-node progression is its boss.
                bool isBossNode = i == (progression.NodeIds.Count - 1);
                var progressionNode = new ProgressionNode(progressionName, progression.Id, progression.NodeIds[i], i, isBossNode);
                progressionNodes.Add(progressionNode);
                // Nodes built later on demand also pass through this check, so a special slot can
                // be filled after Init.
                CheckForSpecialProgressionNode(progressionNode);
            }
        }

        /// <summary>
        /// Follows NextProgression until the name is null or empty or names a config that is not
        /// found. A missing first config adds nothing. For example, A linking to B and B linking to
        /// an empty name adds A's nodes and name, then B's. The configs must not link back to an
        /// earlier name, because the loop keeps no record of the names it has visited.
        /// </summary>
        private void AddProgressionNodesForProgressionChain(ICollection<ProgressionNode> progressionNodes, ICollection<string> progressionNames, string progressionName)
        {
            ProgressionConfig progressionConfig = ProgressionDataService.GetProgressionConfig(progressionName);
            if (progressionConfig == null)
            {
                Logger.LogWarning("PVE", $"No progression by name: {progressionName} found for beginning of progression chain");
            }
            
            while (progressionConfig != null)
            {
                progressionNames.Add(progressionName);
                AddProgressionNodesForProgression(progressionNodes, progressionName, progressionConfig);
                progressionName = progressionConfig.NextProgression;
                // A missing config later in the chain ends it without a warning, unlike a missing
                // first config.
                progressionConfig = string.IsNullOrEmpty(progressionName) ? null : ProgressionDataService.GetProgressionConfig(progressionName);
            }
        }

        /// <summary>
        /// The checks are independent ifs, so one node could fill several slots. FirstPlant and the
        /// two earned slots share a progression name and differ only by index: 0, 3 and 4.
        /// </summary>
        private void CheckForSpecialProgressionNode(ProgressionNode progressionNode)
        {
            if (progressionNode.ProgressionName.Equals(FirstPlantProgressionName) && progressionNode.NodeIndex == 0)
            {
                FirstPlantProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(FirstZombieProgressionName) && progressionNode.NodeIndex == 0)
            {
                FirstZombieProgressionNode = progressionNode;
            }
            
            if (progressionNode.ProgressionName.Equals(FirstZombieEarnedProgressionName) && progressionNode.NodeIndex == FirstZombieEarnedNodeIndex)
            {
                FirstZombieEarnedProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(SecondZombieEarnedProgressionName) && progressionNode.NodeIndex == SecondZombieEarnedNodeIndex)
            {
                SecondZombieEarnedProgressionNode = progressionNode;
            }

            if (progressionNode.ProgressionName.Equals(ThirdPlantHeroUnlockProgressionName) && progressionNode.NodeIndex == ThirdPlantHeroUnlockNodeIndex)
            {
                ThirdPlantHeroUnlockProgressionNode = progressionNode;
            }
            
            if (progressionNode.ProgressionName.Equals(SecondZombieHeroUnlockProgressionName) && progressionNode.NodeIndex == SecondZombieHeroUnlockNodeIndex)
            {
                SecondZombieHeroUnlockProgressionNode = progressionNode;
            }
            
            if (progressionNode.ProgressionName.Equals(ThirdZombieHeroUnlockProgressionName) && progressionNode.NodeIndex == ThirdZombieHeroUnlockNodeIndex)
            {
                ThirdZombieHeroUnlockProgressionNode = progressionNode;
            }
        }

        private void LogNullObjectSpecialProgressionNodes()
        {
            // Equals compares field values, so a slot counts as missing only while it still holds
            // empty names and -1 ids. A missing slot is logged and stays NullObject.
            if (ProgressionNode.NullObject.Equals(FirstPlantProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstPlantProgressionNode), FirstPlantProgressionName, 0);
            }

            if (ProgressionNode.NullObject.Equals(FirstZombieProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstZombieProgressionNode), FirstZombieProgressionName, 0);
            }

            if (ProgressionNode.NullObject.Equals(FirstZombieEarnedProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(FirstZombieEarnedProgressionNode), FirstZombieEarnedProgressionName, 0);
            }

            if (ProgressionNode.NullObject.Equals(SecondZombieEarnedProgressionNode))
            {
                LogMissingSpecialProgressionNode(nameof(SecondZombieEarnedProgressionNode), SecondZombieEarnedProgressionName, 0);
            }
            
            if (ProgressionNode.NullObject.Equals(ThirdPlantHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("ThirdPlantUnlockProgressionNode", ThirdPlantHeroUnlockProgressionName, ThirdPlantHeroUnlockNodeIndex);
            }
            
            if (ProgressionNode.NullObject.Equals(SecondZombieHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("SecondZombieUnlockProgressionNode", SecondZombieHeroUnlockProgressionName, SecondZombieHeroUnlockNodeIndex);
            }
            
            if (ProgressionNode.NullObject.Equals(ThirdZombieHeroUnlockProgressionNode))
            {
                LogMissingSpecialProgressionNode("ThirdZombieUnlockProgressionNode", ThirdZombieHeroUnlockProgressionName, ThirdZombieHeroUnlockNodeIndex);
            }
        }

        private void LogMissingSpecialProgressionNode(string colloquialName, string progressionName, int nodeIndex)
        {
            Logger.LogWarning("PVE", $"Missing special progression node: {colloquialName} identified by progression name: {progressionName} and node index: {nodeIndex}");
        }

        public IEnumerable<string> GetPlantProgressionNames()
        {
            return PlantProgressionNames;
        }

        public IEnumerable<string> GetZombieProgressionNames()
        {
            return ZombieProgressionNames;
        }

        /// <summary>
        /// All counts both plant and zombie nodes; any other faction value throws.
        /// </summary>
        public int GetTotalNodeCount(FactionType forFaction)
        {
            // FTUE and stinger nodes are not counted under any faction.
            switch (forFaction)
            {
                case FactionType.Plants:
                    return PlantProgressionNodes.Count;
                case FactionType.Zombies:
                    return ZombieProgressionNodes.Count;
                case FactionType.All:
                    return PlantProgressionNodes.Count + ZombieProgressionNodes.Count;
                default:
                    throw new ArgumentOutOfRangeException(nameof(forFaction), forFaction, null);
            }
        }

        public int GetNodeIndex(ProgressionNode progressionNode)
        {
            // Matches by reference, not Equals, so only instances held in these lists are found.
            // The result is the position in the plant list, else in the zombie list, else -1. It
            // spans the whole chain: after a 5-node first plant progression, the first node of the
            // second one gives 5. Plant and zombie results share the same range of values.
            var plantIndex = PlantProgressionNodes.FindIndex(arg => ReferenceEquals(arg, progressionNode));
            if (plantIndex >= 0)
            {
                return plantIndex;
            }
            return ZombieProgressionNodes.FindIndex(arg => ReferenceEquals(arg, progressionNode));
        }

        public virtual bool InFtueProgression()
        {
            // Reads the node stored in the game config, so the answer depends on whichever setter
            // ran last.
            return GameConfig.ProgressionNode.ProgressionName.Equals(FTUEProgressionName);
        }

        public bool InZombieFtue()
        {
            // NoNodesBeaten is given the node index here, not a win count. The result is true only
            // when the game config node is at index 0 of the first zombie progression.
            if (IsInFirstZombieProgressionNode())
            {
                int nodeIndex = GameConfig.ProgressionNode.NodeIndex;
                return NoNodesBeaten(nodeIndex);
            }

            return false;
        }

        private bool IsInFirstZombieProgressionNode()
        {
            // If the first zombie node was never found, this compares against an empty name.
            return GameConfig.ProgressionNode.ProgressionName.Equals(FirstZombieProgressionNode.ProgressionName);
        }


        public ProgressionNode GetNextProgressionNode(ProgressionNode progressionNode)
        {
            var progressionNodes = GetProgressionNodesForProgressionName(progressionNode.ProgressionName);

            // The result stays within the same progression because the index is clamped to the
            // last node. E.g. with 4 nodes and index 3, min(3, 4) gives 3, so the boss node
            // returns itself. NodeIndex matches the list position because nodes are built in
            // config order. A progression with no nodes gives index -1 and the indexer throws.
            var nextNodeIndex = Math.Min(progressionNodes.Count - 1, progressionNode.NodeIndex + 1);

            return progressionNodes[nextNodeIndex];
        }

        public bool InPlantProgression(string progressionName)
        {
            return InProgression(PlantProgressionNodes, progressionName);
        }

        private bool InProgression(IEnumerable<ProgressionNode> progressionNodes, string progressionName)
        {
            foreach (var progressionNode in progressionNodes)
            {
                if (progressionNode.ProgressionName.Equals(progressionName))
                {
                    return true;
                }
            }
            return false;
        }

        public List<ProgressionNode> GetProgressionNodesForProgressionName(string progressionName)
        {
            // Returns a new list on each call. When no node in the combined list matches, nodes
            // are built straight from the config; these new instances are not found by reference
            // in GetNodeIndex. A missing config gives an empty list, and the name must not be
            // null.
            var progressionNodes = new List<ProgressionNode>();
            foreach (var progressionNode in AllProgressionNodes)
            {
                if (progressionName.Equals(progressionNode.ProgressionName))
                {
                    progressionNodes.Add(progressionNode);
                }
            }

            if (progressionNodes.Count == 0)
            {
                AddProgressionNodesForProgressionName(progressionNodes, progressionName);
            }
            
            return progressionNodes;
        }

        private void SetGameConfigForProgressionNodes(IEnumerable<ProgressionNode> progressionNodes)
        {
            // GetCurrentProgressionNode returns null only for an empty sequence, so an empty group
            // leaves the game config unchanged.
            var currentNode = GetCurrentProgressionNode(progressionNodes);
            if (currentNode != null)
            {
                UpdateGameConfigProgressionNode(currentNode);
            }
        }

        private int GetCurrentProgressionIndex(IEnumerable<ProgressionNode> progressionNodes)
        {
            // Gives the position of the first node with zero wins, counted from 0. It gives -1
            // when every node has a win or the list is empty; e.g. wins 2, 1, 0, 0 give 2.
            using (var nodeEnumerator = progressionNodes.GetEnumerator())
            {
                int nodeIndex = -1;
                while (nodeEnumerator.MoveNext())
                {
                    ++nodeIndex;
                    var node = nodeEnumerator.Current;
                    if (IsCurrentNode(node))
                    {
                        return nodeIndex;
                    }
                }
            }

            return -1;
        }
		
        /// <summary>
        /// Gets the active progression node. This will be the first node that has not been beaten
        /// </summary>
        private ProgressionNode GetCurrentProgressionNode(IEnumerable<ProgressionNode> progressionNodes)
        {
            ProgressionNode lastNodeInProgression = null;
            using (var nodeEnumerator = progressionNodes.GetEnumerator())
            {
                while (nodeEnumerator.MoveNext())
                {
                    lastNodeInProgression = nodeEnumerator.Current;
                    
                    if (IsCurrentNode(lastNodeInProgression))
                    {
                        return lastNodeInProgression;
                    }
                }
            }

            // When every node has been won, the last node is returned rather than null, so a
            // finished group keeps pointing at its final node.
            return lastNodeInProgression;
        }

        private bool IsCurrentNode(ProgressionNode progressionNode)
        {
            // Wins are looked up by progression id and node index, not by node id.
            int wins = this.PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex);
            return NoNodesBeaten(wins);
        }

        private void UpdateGameConfigProgressionNode(ProgressionNode progressionNode)
        {
            GameConfig.ProgressionNode = progressionNode;
        }
        
        /// <summary>
        /// Each setter copies the current node of one group into the shared game config, which
        /// InFtueProgression, InZombieFtue and HasNextBattleInCurrentProgression then read.
        /// </summary>
        public void SetGameConfigWithFtueProgression()
        {
            SetGameConfigForProgressionNodes(FtueProgressionNodes);
        }
        public void SetGameConfigForNextZombieProgression()
        {
            SetGameConfigForProgressionNodes(ZombieProgressionNodes);
        }

        public ProgressionNode GetCurrentZombieProgressionNode()
        {
            return GetCurrentProgressionNode(ZombieProgressionNodes);
        }
        public void SetGameConfigForNextPlantProgression()
        {
            SetGameConfigForProgressionNodes(PlantProgressionNodes);
        }
        
        public ProgressionNode GetCurrentPlantProgressionNode()
        {
            return GetCurrentProgressionNode(PlantProgressionNodes);
        }

        public virtual PlantFtueProgress GetPlantFtueProgress()
        {
            // An enabled throttle means skip: the deck editor variant is used only while the
            // SkipDeckEditorFtue throttle is disabled.
            var showDeckEditorFtue = !ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.SkipDeckEditorFtue);
            return showDeckEditorFtue ? GetPlantFtueProgressWithDeckEditorFtue() : GetPlantFtueProgressWithoutDeckEditorFtue();
        }

        private PlantFtueProgress GetPlantFtueProgressWithoutDeckEditorFtue()
        {
            // Without the deck editor steps the stage is just the FTUE position: 0, 1 and 2 map to
            // nodes 1 to 3, and -1 (all won) or any later position means Done.
            int currentNodeIndex = GetCurrentProgressionIndex(FtueProgressionNodes);
            switch (currentNodeIndex)
            {
                case 0:
                    return PlantFtueProgress.InNode1;  
                case 1:
                    return PlantFtueProgress.InNode2;  
                case 2:
                    return PlantFtueProgress.InNode3;  
                default:
                    return PlantFtueProgress.Done;  
            }
        }
        
        
        private PlantFtueProgress GetPlantFtueProgressWithDeckEditorFtue()
        {
            int currentNodeIndex = GetCurrentProgressionIndex(FtueProgressionNodes);
            
            // -1 means every FTUE node has a win or the list is empty. The player then sits in the
            // third deck builder tutorial unless either completion tag is above zero.
            if (currentNodeIndex == -1)
            {
                if (UserService.GetTagValue(UserTag.TutorialCompleteFlagBit4) > 0)
                {
                    return PlantFtueProgress.Done;
                }
                if (UserService.GetTagValue(UserTag.HasCompletedDeckbuilderFtue3) > 0)
                {
                    return PlantFtueProgress.Done;
                }   
                return PlantFtueProgress.InDeckbuilderTutorial3;
            }

            if(currentNodeIndex == 0)
            {
                return PlantFtueProgress.InNode1;
            }
            else if (currentNodeIndex == 1)
            {
                // The node waits until the deck builder tutorial before it is tagged complete.
                return UserService.GetTagValue(UserTag.HasCompletedDeckbuilderFtue1) == 0 ? PlantFtueProgress.InDeckbuilderTutorial1 : PlantFtueProgress.InNode2;
            }
            else if (currentNodeIndex == 2)
            {
                // E.g. at position 2 with the second deck builder tag still 0, the player is
                // placed in that tutorial before node 3.
                return UserService.GetTagValue(UserTag.HasCompletedDeckbuilderFtue2) == 0 ? PlantFtueProgress.InDeckbuilderTutorial2 : PlantFtueProgress.InNode3;
            }
            

            // Any position beyond 2 in a longer FTUE list counts as done.
            return PlantFtueProgress.Done;
        }
        

        private bool NoNodesBeaten(int wins)
        {
            // Only exactly zero counts as unbeaten; any positive count is beaten.
            return wins == 0;
        }
        
        public virtual bool HasCompletedPlantFtue()
        {
            PlantFtueProgress plantFtueProgress = GetPlantFtueProgress();
            return plantFtueProgress == PlantFtueProgress.Done;
        }

        public bool HasAccessToLandingScreen()
        {
            // The debug flag grants access whatever the FTUE state is.
            return DebugConfig.AlwaysShowReturnToHqButtonOnYouWonSummary || HasCompletedPlantFtue();
        }

        public bool HasNextBattleInCurrentProgression()
        {
            var progressionName = GameConfig.ProgressionNode.ProgressionName;
            // An empty name, as on the NullObject node, answers false without reading any config.
            return !string.IsNullOrEmpty(progressionName) && HasNextBattleInProgression(progressionName);
        }

        private bool HasNextBattleInProgression(string progressionName)
        {
            // Reads the config directly rather than the cached lists, and the config must exist
            // because it is used without a null check. The result is true if any node of the
            // progression has zero wins, not only the node after the current one.
            var progressionConfig = ProgressionDataService.GetProgressionConfig(progressionName);
            for (var nodeIndex = 0; nodeIndex < progressionConfig.NodeIds.Count; nodeIndex++)
            {
                var wins = PvEProgressTracker.GetWins(progressionConfig.Id, nodeIndex);
                if (NoNodesBeaten(wins))
                {
                    return true;
                }
            }
            return false;
        }

        public List<ProgressionNode> GetAllProgressionNodes()
        {
            return AllProgressionNodes;
        }

        public List<ProgressionNode> GetPlantProgressionNodes()
        {
            return PlantProgressionNodes;
        }

        public List<ProgressionNode> GetZombieProgressionNodes()
        {
            return ZombieProgressionNodes;
        }

        public ProgressionNode GetFirstPostFTUENode()
        {
            return FirstPlantProgressionNode;
        }

        public int GetAlmanacUnlockCount()
        {
            int unlockCount = 0;
            // Counts nodes with at least one win across the combined list, including FTUE and any
            // stinger nodes.
            foreach (var progressionNode in AllProgressionNodes)
            {
                if (PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0)
                {
                    ++unlockCount;
                }
            }

            return unlockCount;
        }
        
        public virtual int GetCompletedGameCount()
        {
            // Sums the PvE win and loss user tags rather than the per-node tracker counts.
            return UserService.GetTagValue(UserTag.TotalPlayerWinPVE) + UserService.GetTagValue(UserTag.TotalPlayerLossPVE);
        }
        
        public virtual int GetPvEWonGameCount()
        {
            return UserService.GetTagValue(UserTag.TotalPlantPvEWin) + UserService.GetTagValue(UserTag.TotalZombiePvEWin);
        }

        private bool HasPlayedProgressionNode(ProgressionNode progressionNode)
        {
            return PvEProgressTracker.GetWins(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0 ||
                   PvEProgressTracker.GetLosses(progressionNode.ProgressionId, progressionNode.NodeIndex) > 0;
        }

        private bool CheckForTagNotPresent(UserTag tag)
        {
            return UserService.GetTagValue(tag) < 1;
        }

        public IList<string> GetStingerEventProgressionNames()
        {
            // Empty when the stinger event was inactive during Init.
            return StingerEventProgressionNames;
        }
            
        public void SetGameConfigWithStingerEventProgression() 
        {
            // If the stinger list is empty, the game config keeps its current node.
            SetGameConfigForProgressionNodes(StingerEventProgressionNodes);
        }			

    }
}
