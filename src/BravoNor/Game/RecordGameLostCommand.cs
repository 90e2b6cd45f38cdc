/*
 * Records a PvE loss for the current progression node, identified by its progression id and node
 * index, and then saves the tracker.
 */
using BravoNor.Application;
using BravoNor.Progression;
using strange.extensions.command.impl;

namespace BravoNor.Game
{
	public class RecordGameLostCommand : HeroesCommand
	{
		[Inject]
		public PvEProgressTracker PvEProgressTracker { private get; set; }
		
		[Inject]
		public GameConfig GameConfig { private get; set; }

		public override void Execute()
		{
			PvEProgressTracker.RecordLoss(GameConfig.ProgressionNode.ProgressionId, GameConfig.ProgressionNode.NodeIndex);
			PvEProgressTracker.Save();
		}
	}
}
