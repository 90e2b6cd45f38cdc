/*
 * Grants gold for a finished game unless the local player conceded. The amount is looked up by a
 * key chosen from the game mode and the result: PVE progression, daily battle, casual PVP and
 * ranked PVP each have a win key and a loss key. Any other mode grants nothing. The same amount
 * goes into the presentation's currencies and into the reward currencies, so what is shown matches
 * what is granted.
 */
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Inventory;
using BravoNor.PVE;

namespace BravoNor.GameOver
{
	public class ClientGameOverHeroLevelsRewardsGenerator
	{
		/// <summary>
		/// Keys for the GatsClient lookup, one win and loss pair per supported mode.
		/// </summary>
		public const string PVE_PROGRESSION_LOSS_GOLD_GATS_KEY = "pveLossGold";
		public const string PVE_PROGRESSION_WIN_GOLD_GATS_KEY = "pveWinGold";
		public const string BOTD_LOSS_GOLD_GATS_KEY = "botdLossGold";
		public const string BOTD_WIN_GOLD_GATS_KEY = "botdWinGold";
		public const string CASUAL_PVP_LOSS_GOLD_GATS_KEY = "casualPvpLossGold";
		public const string CASUAL_PVP_WIN_GOLD_GATS_KEY = "casualPvpWinGold";
		public const string RANKED_PVP_LOSS_GOLD_GATS_KEY = "rankedPvpLossGold";
		public const string RANKED_PVP_WIN_GOLD_GATS_KEY = "rankedPvpWinGold";

		[Inject]
		public GatsClientInterface GatsClient { private get; set; }

		public virtual void GenerateRewards(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
		{
			if (request.LocalPlayerConcededGame)
			{
				return;
			}

			if (request.WasPveGame && request.PveMode == PveMode.Progression)
			{
				string gatsKey = request.WonGame ? PVE_PROGRESSION_WIN_GOLD_GATS_KEY : PVE_PROGRESSION_LOSS_GOLD_GATS_KEY;
				this.AddGold(rewards, gatsKey);
			}
			else if (request.WasPveGame && request.PveMode == PveMode.DailyBattle)
			{
				string gatsKey = request.WonGame ? BOTD_WIN_GOLD_GATS_KEY : BOTD_LOSS_GOLD_GATS_KEY;
				this.AddGold(rewards, gatsKey);
			}
			else if (!request.WasPveGame && request.PvpMode == PvpMode.Casual)
			{
				string gatsKey = request.WonGame ? CASUAL_PVP_WIN_GOLD_GATS_KEY : CASUAL_PVP_LOSS_GOLD_GATS_KEY;
				this.AddGold(rewards, gatsKey);
			}
			else if (!request.WasPveGame && request.PvpMode == PvpMode.Ranked)
			{
				string gatsKey = request.WonGame ? RANKED_PVP_WIN_GOLD_GATS_KEY : RANKED_PVP_LOSS_GOLD_GATS_KEY;
				this.AddGold(rewards, gatsKey);
			}
		}

		private void AddGold(GeneratedGameOverRewards rewards, string gatsKey)
		{
			var goldAmount = GatsClient.GetIntegerProperty(gatsKey, 0);
			// For example, a won ranked game adds the value stored under rankedPvpWinGold to both
			// balances.
			CurrencyUtilities.AddCurrencyToBalance(rewards.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.GeneralGameRewards).Currencies, Currency.gold, goldAmount);
			CurrencyUtilities.AddCurrencyToBalance(rewards.Rewards.Currencies, Currency.gold, goldAmount);
		}
	}
}
