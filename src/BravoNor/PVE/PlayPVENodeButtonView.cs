/*
 * On press, configures the game for a single node named after the assigned NodeComponent's
 * GameObject, sets a fixed player id and AI strategy, then dispatches ShowGameSignal.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using BravoNor.PVE;
using BravoNor.Game;
using BravoNor.Common;
using BravoNor.Progression;
using BravoNor.Utilities;

namespace BravoNor.PVE
{
    public class PlayPVENodeButtonView : View
    {
        [Inject]
        public GameConfig GameConfig { private get; set; }
        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        public NodeComponent Node;

        public void HandleButtonPressed()
        {
            GameConfig.ProgressionNode = new ProgressionNode("Other", -2, Node.name, 0, false);
            GameConfig.PlayerSelectionData.PlayerId = "10";
            // The AI strategy is computed from the config after the node and player id are set, so
            // the converter sees the updated config.
            GameConfig.LocalPlayerAIStrategy = AiBooleanToEnumStrategyConverter.ConvertAiBooleanToEnum(GameConfig);

            ShowGameSignal.Dispatch();
        }
    }
}
