using System;
using BravoNor.Application;
using BravoNor.AutomationServer;
using BravoNor.Common;
using BravoNor.Core.Data;
using BravoNor.Core.Services;
using BravoNor.Game;
using BravoNor.PVE;
using BravoNor.Progression;

namespace BravoNor.Cheats.Automation
{
    /// <summary>
    /// Plays the requested node of the requested progression, as the shipped progression config
    /// places it, with the local player handed to the AI. With the hero select screen skipped the
    /// node's own selection is used and the game is shown at once; otherwise the node goes through
    /// the usual selection flow.
    /// </summary>
    public class PlayAutomatedGameCommand : HeroesCommand
    {
        [Inject]
        public AutomationStartGameRequest Request { private get; set; }

        [Inject]
        public ProgressionDataService ProgressionDataService { private get; set; }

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
            ProgressionConfig progression = ProgressionDataService.GetProgressionConfig(Request.ProgressionId);
            int nodeIndex = progression == null ? -1 : progression.NodeIds.IndexOf(Request.NodeId);
            if (nodeIndex < 0)
            {
                throw new InvalidOperationException("No node " + Request.NodeId + " in progression " + Request.ProgressionId);
            }
            // The last node of a progression is its boss node, as ProgressionUtilityImpl reads it.
            ProgressionNode node = new ProgressionNode(Request.ProgressionId, progression.Id, Request.NodeId, nodeIndex, nodeIndex == progression.NodeIds.Count - 1);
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
