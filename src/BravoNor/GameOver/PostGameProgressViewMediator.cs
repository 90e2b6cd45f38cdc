/*
 * When registered, fills the post-game progress view with one node per entry in the progression of
 * the battle just played. This happens only for PvE games in Progression mode; every other game
 * hides the view. Each node's state depends on its index relative to an active index. Its avatar
 * prefab comes from the node config's representation type and opponent faction. The view lays out
 * the nodes once all have been created. Any exception thrown while reading configs or creating
 * nodes is caught and ignored, leaving already created nodes in place without a layout.
 */
using System;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.ProgressionScreen;
using UnityEngine;

namespace BravoNor.GameOver
{
    public class PostGameProgressViewMediator : strange.extensions.mediation.impl.Mediator
    {
        [Inject] public PostGameProgressView View { private get; set; }
        [Inject] public Game.GameConfig GameConfig { private get; set; }
        [Inject] public ProgressionDataService ProgressionDataService { private get; set; }
        [Inject] public ResourceInstantiator ResourceInstantiator { private get; set; }
        [Inject] public NodeDataService NodeDataService { private get; set; }
        [Inject] public GameOverFlowCoordinator GameOverFlowCoordinator { private get; set; }

        public override void OnRegister()
        {
            GameOverCoordinationRequest gameOverCoordinationRequest = GameOverFlowCoordinator.GetRequest();
            // PvP games and PvE modes other than Progression both end here with the view hidden.
            if (!gameOverCoordinationRequest.WasPveGame || gameOverCoordinationRequest.PveMode != PVE.PveMode.Progression)
            {
                View.Hide();
                return;
            }
            CreateNodes(gameOverCoordinationRequest);
        }

        private void CreateNodes(GameOverCoordinationRequest gameOverState)
        {
            Progression.ProgressionNode currentNode = GameConfig.ProgressionNode;

            try
            {
                var progression = ProgressionDataService.GetProgressionConfig(currentNode.ProgressionName);

                //If the node finished, the active index is at the current node;
                // otherwise, it's at the node that we failed
                var activeIndex = gameOverState.WonGame ? (currentNode.NodeIndex + 1) : currentNode.NodeIndex;

                // Worked example: the node played has index 2. A win makes the active index 3, so
                // nodes 0 to 2 are Completed, node 3 is Playable and the rest are Locked. A loss
                // makes it 2, so node 2 is Playable again.
                for (var i = 0; i < progression.NodeIds.Count; ++i)
                {
                    var nodeId = progression.NodeIds[i];
                    CreateNode(gameOverState, nodeId, i, activeIndex);
                }
                // Layout runs only after the loop, because positions and the connector width
                // depend on how many nodes exist.
                View.LayoutChildren();
            }
            catch (Exception)
            {
                //There was a problem getting the progression config for that progression; don't show anything
            }
        }

        private void CreateNode(GameOverCoordinationRequest gameOverState,
            string nodeId,
            int nodeIndex,
            int activeIndex)
        {
            ProgressionNodeView.NodeState nodeState = GetNodeState(nodeIndex, activeIndex);
            var nodeConfig = NodeDataService.GetNode(nodeId);
            var nodeRepresentationType = nodeConfig.RepresentationConfig.Type;

            var nodeView = View.CreateNodeView(ResourceInstantiator);
            var nodeOpponentFaction = nodeConfig.OpponentConfig.Parameters.Faction;
            var avatar = CreateAvatar(nodeView, nodeRepresentationType, nodeOpponentFaction);
            nodeView.SetData(string.Empty, nodeIndex, nodeState, gameOverState.PlayedAs, avatar);
        }

        private ProgressionAvatarView CreateAvatar(ProgressionNodeView nodeView,
            NodeRepresentationType nodeType,
            Engine.FactionType faction)
        {
            string prefabPath = nodeView.GetAvatarPrefabPath(nodeType, faction);
            // The avatar is created with a null second argument and is handed to the node view
            // only through SetData below.
            var avatarGameObject = ResourceInstantiator.InstantiatePrefabWithoutContextAdd(prefabPath, null);
            return avatarGameObject.GetComponent<ProgressionAvatarView>();
        }

        /// <summary>
        /// Below the active index gives Completed, equal gives Playable, above gives Locked. With
        /// an active index of 3, index 1 is Completed and index 5 is Locked.
        /// </summary>
        private static ProgressionNodeView.NodeState GetNodeState(int nodeIndex, int activeIndex)
        {
            ProgressionNodeView.NodeState nodeState = ProgressionNodeView.NodeState.Locked;
            if (nodeIndex < activeIndex)
            {
                nodeState = ProgressionNodeView.NodeState.Completed;
            }
            else if (activeIndex == nodeIndex)
            {
                nodeState = ProgressionNodeView.NodeState.Playable;
            }
            return nodeState;
        }
    }
}
