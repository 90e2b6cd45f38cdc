/*
 * Adds booster packs to the general rewards presentation after a won first win on a PVE FTUE node.
 * The pack IDs come from the node's post-game config, and the packs are generated against a newly
 * constructed PlayerInventory rather than the player's own. Only the presentation's
 * FtuePackContents receives them; rewards.Rewards is not changed here.
 */
using System.Collections.Generic;
using BravoNor.Application;
using BravoNor.Engine.Data;
using BravoNor.PVE;

namespace BravoNor.GameOver
{
	public class ClientGameOverFtuePackRewardsGenerator
	{
		[Inject]
		public PackDataModel PackDataModel { private get; set; }

		public virtual void GenerateRewards(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
		{
			if (!request.WasPveGame)
			{
				return;
			}

			if (request.PveMode != PveMode.FTUE)
			{
				return;
			}

			if (!request.FirstWinForNode)
			{
				return;
			}

			if (!request.WonGame)
			{

				return;
			}

			GenerateAndAddFtuePackContents(request, rewards);
		}

		private void GenerateAndAddFtuePackContents(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
		{
			RewardPresentation presentation = rewards.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.GeneralGameRewards);
			presentation.FtuePackContents.AddRange(GeneratePacks(request));
		}

		private IEnumerable<UnopenedBoosterPack> GeneratePacks(GameOverCoordinationRequest request)
		{
			var rewardPackIds = request.NodeConfig.PostGameConfig.RewardPackIds;
			return PackDataModel.GenerateUnopenedBoosterPacks(rewardPackIds, new Engine.Data.PlayerInventory());
		}
	}
}
