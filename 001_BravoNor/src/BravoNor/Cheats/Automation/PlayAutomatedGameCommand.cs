using System;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Game;
using BravoNor.PVE;
using BravoNor.Progression;

namespace BravoNor.Cheats.Automation
{
    /// <summary>
    /// Plays the requested progression node with the local player handed to the AI. With the hero
    /// select screen skipped the node's own selection is used and the game is shown at once;
    /// otherwise the node goes through the usual selection flow.
    /// </summary>
    public class PlayAutomatedGameCommand : HeroesCommand
    {
        [Inject]
        public AutomationStartGameRequest Request { private get; set; }

        [Inject]
        public ProgressionUtility ProgressionUtility { private get; set; }

        [Inject]
        public GameConfig GameConfig { private get; set; }

        [Inject]
        public MatchType MatchType { private get; set; }

        [Inject]
        public ShowGameSignal ShowGameSignal { private get; set; }

        [Inject]
        public NodeSelectedForPlaySignal NodeSelectedForPlaySignal { private get; set; }

        public override void Execute()
        {
            ProgressionNode node = ProgressionUtility.GetProgressionNodesForProgressionName(Request.ProgressionId)
                .Find(candidate => candidate.NodeId == Request.NodeId);
            if (node == null)
            {
                throw new InvalidOperationException("No node " + Request.NodeId + " in progression " + Request.ProgressionId);
            }
            MatchType.SetToPveMatch(PveMode.Test);
            GameConfig.ProgressionNode = node;
            GameConfig.CheatPlayAsAI = true;
            GameConfig.LocalPlayerAIStrategy = PvpAIStrategy.Normal;
            if (Request.SkipHeroSelectScreen)
            {
                ShowGameSignal.Dispatch();
            }
            else
            {
                NodeSelectedForPlaySignal.Dispatch();
            }
        }
    }
}
