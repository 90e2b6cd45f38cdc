/*
 * Computes scheduled event points for a finished game and writes them into the general rewards
 * presentation and the reward totals. The earlier point total is recorded whenever an event is
 * active. Points are awarded only for a won PVP or PVE progression game, in an event the user has
 * not completed, with a nonzero base amount. A boost held when the game started applies a
 * multiplier tied to how many colors the local hero shares with the event's bonus colors; that
 * boost is then consumed and tracked.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Core.Services;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Components;
using BravoNor.Inventory;
using BravoNor.PVE;
using BravoNor.ScheduledEvents;

namespace BravoNor.GameOver
{
	public class ClientGameOverEventPointRewardsGenerator
	{
		[Inject]
		public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

		[Inject]
		public ScheduledEventBoostProvider ScheduledEventBoostProvider { private get; set; }

		[Inject]
		public ScheduledEventsSnapshotModel ScheduledEventsSnapshotModel { private get; set; }

		[Inject]
		public HeroDataService HeroDataService { private get; set; }

		[Inject]
		public IScheduledEventBoostTracker ScheduledEventBoostTracker { private get; set; }

		[Inject]
		public GameOverRewardsTrackerPayloadHolder GameOverRewardsTrackerPayloadHolder { private get; set; }

		public virtual void GenerateRewards(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
		{
			// A negative ActiveEventId means there is no event, and no presentation is touched.
			if (request.ActiveEventId < 0)
			{
				return;
			}
			var presentation = rewards.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.GeneralGameRewards);
			Rewards rewardsData = rewards.Rewards;

			// This is recorded before any of the exits below, so losses and ineligible modes still
			// show the earlier total.
			presentation.OriginalEventPoints = ScheduledEventsUtility.GetEarnedEventPointsForEvent(request.ActiveEventId);

			if (!request.WonGame)
			{
				return;
			}

			if (request.WasPveGame && request.PveMode != PveMode.Progression)
			{
				return;
			}

			if (ScheduledEventsUtility.HasUserCompletedEvent(request.ActiveEventId))
			{
				return;
			}

			presentation.BaseEventPoints = GetBaseEventPoints(request);
			presentation.EventPointBonusColors = GetEventPointBonusColors(request);
			// Bonus colors and the boost count are filled in even if the base amount turns out to
			// be 0.
			presentation.OriginalEventBoostsCount = ScheduledEventsSnapshotModel.BoostsAvailableWhenGameWasStarted;

			if (presentation.BaseEventPoints == 0)
			{
				return;
			}

			presentation.EventPointMultiplier = GetEventPointMultiplier(request);

			int boostedEventPoints = ScheduledEventsUtility.MultiplyEventPoints(presentation.BaseEventPoints, presentation.EventPointMultiplier);
			rewardsData.TotalEventPoints += boostedEventPoints;
			GameOverRewardsTrackerPayloadHolder.Payload.AddTrackedScheduledEventGameOverReward(boostedEventPoints);

			// Consume boost if event was boosted
			if (presentation.EventPointMultiplier == 0f)
			{
				// A zero multiplier comes from a missing event config or from having no boost at
				// game start, and in that case no boost is consumed.
				return;
			}
			ScheduledEventBoostProvider.ConsumeBoost();
			var numBoostedColors = CardColorUtils.GetColors(presentation.EventPointBonusColors).Count;
			ScheduledEventBoostTracker.RecordBoostConsumed(numBoostedColors);
		}

		private int GetBaseEventPoints(GameOverCoordinationRequest request)
		{
			if (request.WasPveGame)
			{
				return ScheduledEventsUtility.GetBaseEventPointsForPveGame(request.ProgressionNode.IsBossNode);
			}
			return ScheduledEventsUtility.GetBaseEventPointsForPvpGame(request.PvpMode);
		}

		private float GetEventPointMultiplier(GameOverCoordinationRequest request)
		{
			EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(request.ActiveEventId);
			if (eventConfig == null)
			{
				return 0;
			}

			// is boost available
			if (ScheduledEventsSnapshotModel.BoostsAvailableWhenGameWasStarted < 1)
			{
				// Uses the boost count captured at game start, not the current one.
				return 0;
			}

			CardColor bonusColors = GetEventPointBonusColors(request);
			var numBonusColors = CardColorUtils.GetColors(bonusColors).Count;
			return ScheduledEventsUtility.GetEventPointMultiplier(numBonusColors);
		}

		private CardColor GetEventPointBonusColors(GameOverCoordinationRequest request)
		{
			EventConfiguration eventConfig = ScheduledEventsUtility.FindEventConfiguration(request.ActiveEventId);
			if (eventConfig == null)
			{
				return CardColor.None;
			}

			if (string.IsNullOrEmpty(request.LocalPlayerHeroId))
			{
				return CardColor.None;
			}

			var heroData = HeroDataService.GetHero(request.LocalPlayerHeroId);
			var heroColors = heroData.Colors;

			CardColor boostedColors = ScheduledEventsUtility.GetBonusColorsForLocalUserInEvent(eventConfig);

			// A bitwise AND keeps only the colors the hero and the event share; for example, a
			// hero with two colors in an event that boosts one of them plus another color ends up
			// with one bonus color, a count of 1.
			CardColor eventPointBonusColors = heroColors & boostedColors;

			return eventPointBonusColors;
		}
	}
}
