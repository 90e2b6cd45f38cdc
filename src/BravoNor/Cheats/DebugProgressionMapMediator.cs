/*
 * Builds a debug list of buttons, one for each node of the progression that the currently
 * configured node belongs to. When a button is pressed, it points the game config at that node,
 * sets a player id and an AI strategy, and dispatches the signal that shows the game. The node
 * list is filled in OnRegister and read by index in the button handler, so button indices must
 * match list positions.
 */
using BravoNor.Game;
using BravoNor.Progression;
using BravoNor.Utilities;
using System.Collections.Generic;
using strange.extensions.mediation.impl;

namespace BravoNor.Cheats
{
    /// <summary>
    /// Controls the DebugProgressionMapView.
    /// </summary>
    public class DebugProgressionMapMediator : Mediator
    {
        /// <summary>
        /// Filled in OnRegister; button index i refers to element i of this list.
        /// </summary>
        private List<ProgressionNode> ProgressionNodes;

        [Inject]
        public DebugProgressionMapView View { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public LocalizationMapper LocalizationMapper { private get; set; }

        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        public override void OnRegister()
        {
            ProgressionNodes = ProgressionUtility.GetProgressionNodesForProgressionName(
                GameConfig.ProgressionNode.ProgressionName);

            AddNodeButtons();

            // Removed again in OnRemove, so presses stop being handled once the mediator is
            // unregistered.
            View.ButtonPressedSignal.AddListener(HandleButtonPressed);
        }

        public override void OnRemove()
        {
            View.ButtonPressedSignal.RemoveListener(HandleButtonPressed);
        }

        private void AddNodeButtons()
        {
            for (int i = 0; i < ProgressionNodes.Count; i++)
            {
                string nodeNameKey = NodeStringKeys.GetNodeNameKey(ProgressionNodes[i].NodeId);
                string nodeName = LocalizationMapper.TranslateString(nodeNameKey);
                // The loop index is passed as the button's identifier, and HandleButtonPressed
                // uses it to look up the same node.
                View.AddNodeButton(nodeName, i, nodeNameKey);
            }
        }

        private void HandleButtonPressed(int index)
        {
            GameConfig.ProgressionNode = ProgressionNodes[index];

            GameConfig.PlayerSelectionData.PlayerId = "10";
            // Runs after the node and player id are written, so the converter sees the updated
            // config.
            GameConfig.LocalPlayerAIStrategy = AiBooleanToEnumStrategyConverter.ConvertAiBooleanToEnum(GameConfig);

            // Dispatched last, so the game is shown with the node, player id and strategy already
            // in place.
            ShowGameSignal.Dispatch();
        }
    }
}
