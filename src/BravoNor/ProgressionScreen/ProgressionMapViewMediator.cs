/*
 * Builds the node markers of one progression map and starts a game from its first playable node.
 * On registration it takes the current progression name from the navigation model, loads that
 * progression's config and node list, and creates one node view per node, bounded by the view's
 * attach points. Each node gets a state, a chest avatar chosen by representation type and faction,
 * optional hero art and an automation id. SelectFirstPlayableNode finds the first Playable node,
 * dispatches the transition signal and click sound, then shows the deck recipe warning, whose
 * completion dispatches the play signal with that node.
 */
using System;
using System.Collections.Generic;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.CopernicusEvents;
using BravoNor.DeckRecipes;
using BravoNor.Engine;
using BravoNor.Game;
using BravoNor.Progression;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.ProgressionScreen
{
    public class ProgressionMapViewMediator : Mediator
    {
        /// <summary>
        /// Filled in OnRegister; its indexes line up with the attach point indexes used when
        /// creating node views.
        /// </summary>
        private List<ProgressionNode> ProgressionNodes;
        private ProgressionConfig ProgressionConfig;

        [Inject]
        public ProgressionMapView View { private get; set; }

        [Inject]
        public ProgressionNavigationModel Model { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

        [Inject]
        public PvEProgressTracker PvEProgressTracker { private get; set; }

        [Inject]
        public NodeDataService NodeDataService { private get; set; }

        [Inject]
        public SoundManagerInterface SoundManager { private get; set; }

        [Inject]
        public ResourceInstantiator ResourceInstantiator { private get; set; }

        [Inject]
        public ShowWhatsAfterProgressionScreenSignal PlaySignal { private get; set; }

        [Inject]
        public ShowDeckRecipeWarningScreenSignal ShowDeckRecipeWarningScreenSignal { private get; set; }

        [Inject]
        public UIBehaviorTransitionStartSignal TransitionStartSignal { private get; set; }

        public override void OnRegister()
        {
            base.OnRegister();

            var currentProgression = Model.GetCurrentProgressionName();
            ProgressionConfig = ProgressionDataService.GetProgressionConfig(currentProgression);
            ProgressionNodes = ProgressionUtility.GetProgressionNodesForProgressionName(currentProgression);
            CreateNodeViews();
        }

        private void CreateNodeViews()
        {
            // Stops at the shorter of the node list and the attach point list, so surplus nodes
            // are not shown and surplus attach points stay empty.
            for (var i = 0; i < ProgressionNodes.Count && i < View.NodeAttachPoints.Count; i++)
            {
                var nodeId = ProgressionNodes[i].NodeId;
                var state = DetermineCurrentNodeState(ProgressionNodes[i]);
                var attachPoint = View.CreateNode(i, ResourceInstantiator);
                NodeRepresentationType avatarType;
                string repConfigId;
                // When the progression lists exactly one representation type per node, the type
                // comes from that list by index and every node uses the progression's HeroId;
                // otherwise each node's own representation config supplies both.
                if (ProgressionConfig.RepresentationTypes.Count == ProgressionNodes.Count)
                {
                    // Enum.Parse throws ArgumentException if the string names no
                    // NodeRepresentationType member.
                    avatarType = (NodeRepresentationType) Enum.Parse(typeof(NodeRepresentationType), ProgressionConfig.RepresentationTypes[i]);
                    repConfigId = ProgressionConfig.HeroId;
                }
                else
                {
                    NodeConfig nodeData = NodeDataService.GetNode(nodeId);
                    avatarType = nodeData.RepresentationConfig.Type;
                    repConfigId = nodeData.RepresentationConfig.Id;
                }

                NodeConfig node = NodeDataService.GetNode(nodeId);
                // The opponent's faction picks plant or zombie art for the chest, base and lock
                // icon.
                FactionType faction = node.OpponentConfig.Parameters.Faction;
                var avatar = CreateAvatarView(avatarType, faction, attachPoint);
                ConfigureNodeView(attachPoint, node, avatarType, repConfigId, state, avatar, i);
                View.FixMaterials();
            }
        }

        private void ConfigureNodeView(ProgressionNodeView nodeView, NodeConfig nodeData, NodeRepresentationType avatarType, string repConfigId, ProgressionNodeView.NodeState currentNodeState, ProgressionAvatarView avatar, int index)
        {
            nodeView.SetData(ProgressionNodes[index].NodeId, ProgressionNodes[index].NodeIndex, currentNodeState, nodeData.OpponentConfig.Parameters.Faction, avatar);
            var findable = nodeView.gameObject.GetComponent<AutomationFindable>();
            if (findable != null)
            {
                // hack: isn't it cooler to have links to data objects in a foreach rather than an index
                findable.AutomationId += "_" + index + "_" + nodeData.Id;
            }
            // Only HERO nodes get hero art, loaded from Prefabs/Heroes/StaticPose/ followed by
            // repConfigId.
            if (avatarType == NodeRepresentationType.HERO)
            {
                AttachHeroToNode(nodeView, repConfigId);
            }
        }

        private void AttachHeroToNode(ProgressionNodeView nodeView, string repConfigId)
        {
            var heroPath = "Prefabs/Heroes/StaticPose/" + repConfigId;
            var heroVisual = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(heroPath);
            // When instantiation returns null, the node is left without hero art.
            if (null != heroVisual)
            {
                nodeView.AttachHero(heroVisual);
            }
        }

        /// <summary>
        /// Loads the chest prefab whose path the node view picks from type and faction, and returns
        /// its ProgressionAvatarView component.
        /// </summary>
        private ProgressionAvatarView CreateAvatarView(NodeRepresentationType avatarType, FactionType faction, ProgressionNodeView nodeView)
        {
            var avatarPrefabPath = nodeView.GetAvatarPrefabPath(avatarType, faction);
            var representationObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(avatarPrefabPath);
            var representationNodeView = representationObject.GetComponent<ProgressionAvatarView>();
            return representationNodeView;
        }

        private ProgressionNodeView.NodeState DetermineCurrentNodeState(ProgressionNode node)
        {
            // The node matching the configured progression node is Playable regardless of wins;
            // any other node is Completed with at least one recorded win, else Locked.
            if (node.NodeId == GameConfig.ProgressionNode.NodeId)
            {
                return ProgressionNodeView.NodeState.Playable;
            }

            var wins = PvEProgressTracker.GetWins(node.ProgressionId, node.NodeIndex);
            return wins == 0 ? ProgressionNodeView.NodeState.Locked : ProgressionNodeView.NodeState.Completed;
        }

        /// <summary>
        /// Returns the index into ProgressionNodes of the first Playable node, or -1 when no node
        /// matches the configured node id.
        /// </summary>
        public int FindFirstPlayableNodeIndex()
        {
            for (var i = 0; i < ProgressionNodes.Count; ++i)
            {
                var state = DetermineCurrentNodeState(ProgressionNodes[i]);
                if (state != ProgressionNodeView.NodeState.Playable)
                    continue;

                return i;
            }
            return -1;
        }

        public void SelectFirstPlayableNode()
        {
            var firstPlayableNodeIndex = FindFirstPlayableNodeIndex();
            if (firstPlayableNodeIndex >= 0)
            {
                StartGameAtNode(firstPlayableNodeIndex);
            }
        }

        private void StartGameAtNode(int nodeIndex)
        {
            // Transition tracking and the click sound fire first; the play signal is dispatched
            // only when the warning screen invokes OnComplete.
            TransitionStartSignal.Dispatch(UIBehaviorTransitionTrackerScreen.Map, GameConfig.PlayerSelectionData.Faction.ToString());
            SoundManager.GenericSoundEvent("Play_GUI_ProgressionScreen_ProgressionNode_Click");

            var node = ProgressionNodes[nodeIndex];
            var showWarningScreenConfig = new ShowDeckRecipeWarningScreenConfig
            {
                OnComplete = () => PlaySignal.Dispatch(node)
            };
            ShowDeckRecipeWarningScreenSignal.Dispatch(showWarningScreenConfig);
        }
    }
}
