/*
 * Builds the rewards for a finished game by running each client-side generator in turn over one
 * shared GeneratedGameOverRewards. FTUE packs are always attempted, while event points, hero-level
 * gold and daily battle rewards each run only when their feature toggle is enabled. Each generator
 * fetches the general rewards presentation through GetOrCreatePresentation and adds to it.
 */
using BravoNor.Common;
using BravoNor.DailyBattle;

namespace BravoNor.GameOver
{
	public class ClientGameOverRewardsGenerator : GameOverRewardsGenerator
	{
		[Inject]
		public ClientGameOverFtuePackRewardsGenerator ClientGameOverFtuePackRewardsGenerator { private get; set; }

		[Inject]
		public ClientGameOverEventPointRewardsGenerator ClientGameOverEventPointRewardsGenerator { private get; set; }

		[Inject]
		public ClientGameOverHeroLevelsRewardsGenerator ClientGameOverHeroLevelsRewardsGenerator { private get; set; }

		[Inject]
		public ClientGameOverDailyBattleRewardsGenerator ClientGameOverDailyBattleRewardsGenerator { private get; set; }

		[Inject]
		public ThrottleLookup ThrottleLookup { private get; set; }

		public GeneratedGameOverRewards GenerateRewards(GameOverCoordinationRequest request)
		{
			var rewards = new GeneratedGameOverRewards();
			ClientGameOverFtuePackRewardsGenerator.GenerateRewards(request, rewards);

			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.ScheduledEvents))
			{
				ClientGameOverEventPointRewardsGenerator.GenerateRewards(request, rewards);
			}

			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.HeroLevels))
			{
				ClientGameOverHeroLevelsRewardsGenerator.GenerateRewards(request, rewards);
			}

			if (ThrottleLookup.IsThrottleEnabled(GatsFeatureToggleKeys.BattleOfTheDay))
			{
				// Daily battle rewards run in two passes, the current battle before the cumulative
				// rewards.
				ClientGameOverDailyBattleRewardsGenerator.GenerateCurrentBattleRewards(request, rewards);
				ClientGameOverDailyBattleRewardsGenerator.GenerateCumulativeRewards(request, rewards);
			}

			return rewards;
		}
	}
}
