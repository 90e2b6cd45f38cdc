/*
 * Turns a won daily-battle game into reward totals, a presentation step for the game-over screen
 * and tracked metric entries. The caller runs GenerateCurrentBattleRewards for the day's battle
 * and GenerateCumulativeRewards for the cycle milestone. Each call passes the same gate: a PvE
 * daily-battle game that was won and is not a replay. Each call then writes into the shared
 * GeneratedGameOverRewards object, adding to its running totals rather than replacing them.
 * Granting a pack also sets a persisted local flag.
 */
using BravoNor.CopernicusEvents;
using BravoNor.GameOver;
using BravoNor.LocalDataStore;
using BravoNor.PVE;
using BravoNor.ScheduledEvents;

namespace BravoNor.DailyBattle
{
  public class ClientGameOverDailyBattleRewardsGenerator
  {
    [Inject]
    public DailyBattleSnapshotModel DailyBattleSnapshotModel { private get; set; }

    [Inject]
    public DailyBattleUtility DailyBattleUtility { private get; set; }

    [Inject]
    public ScheduledEventsUtility ScheduledEventsUtility { private get; set; }

    [Inject]
    public ScheduledEventsSnapshotModel ScheduledEventsSnapshotModel { private get; set; }

    [Inject]
    public LocalDataProvider LocalDataProvider { private get; set; }

    [Inject]
    public GameOverRewardsTrackerPayloadHolder GameOverRewardsTrackerPayloadHolder { private get; set; }

    public virtual void GenerateCurrentBattleRewards(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
    {
      if (!ShouldGenerateRewards(request))
        return;

      // A missing config for this cycle and day ends the step before any presentation is created,
      // so the screen gets no daily-battle step.
      DailyBattleConfig battleConfig = DailyBattleUtility.FindBattleConfig(request.DailyBattleCycleId, request.DailyBattleDayIndex);
      if (battleConfig == null)
      {
        return;
      }

      RewardPresentation presentation = rewards.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.DailyBattleRewards);

      if (ShouldGenerateEventPointRewards(request))
      {
        // Event points go into both the presentation and the running total, but only when an event
        // is active.
        presentation.BaseEventPoints = battleConfig.Rewards.tickets;
        presentation.EventPointMultiplier = 0;
        presentation.OriginalEventPoints = ScheduledEventsUtility.GetEarnedEventPointsForEvent(request.ActiveEventId);
        presentation.OriginalEventBoostsCount = ScheduledEventsSnapshotModel.BoostsAvailableWhenGameWasStarted;
        rewards.Rewards.TotalEventPoints += battleConfig.Rewards.tickets;
      }

      // Metrics are recorded before the rewards are applied and take the same config values, so
      // the tracked amounts match what is granted.
      RecordCurrentBattleRewardsForMetrics(battleConfig.Rewards);
      GenerateRewardsFromDailyBattleRewards(battleConfig.Rewards, rewards.Rewards, presentation);
    }

    public virtual void GenerateCumulativeRewards(GameOverCoordinationRequest request, GeneratedGameOverRewards rewards)
    {
      if (!ShouldGenerateRewards(request))
        return;

      DailyBattleCycleConfig cycleConfig = DailyBattleUtility.FindCycleConfig(request.DailyBattleCycleId);
      if (cycleConfig == null)
      {
        return;
      }

      // The milestone key is the win count before this game plus this win. For example, 2 wins at
      // start looks up "3"; with no entry for that count, no cumulative reward is given.
      int earnedCumulativeRewardsCount = DailyBattleSnapshotModel.CycleWinsAtStart + 1;
      string keyString = earnedCumulativeRewardsCount.ToString();
      if (!cycleConfig.CumulativeRewards.TryGetValue(keyString, out DailyBattleRewards cumulativeRewards))
        return;

      RewardPresentation presentation = rewards.RewardPresentations.GetOrCreatePresentation(RewardPresentationStep.DailyBattleCumulativeRewards);

      DailyBattleConfig battleConfig = DailyBattleUtility.FindBattleConfig(request.DailyBattleCycleId, request.DailyBattleDayIndex);
      if (ShouldGenerateEventPointRewards(request))
      {
        presentation.BaseEventPoints = cumulativeRewards.tickets;
        presentation.EventPointMultiplier = 0;
        int eventPointsFromBattle = battleConfig.Rewards.tickets;
        // The starting count adds this battle's tickets to the event's earned points, matching the
        // tickets GenerateCurrentBattleRewards adds to the total for the same battle.
        presentation.OriginalEventPoints = eventPointsFromBattle + ScheduledEventsUtility.GetEarnedEventPointsForEvent(request.ActiveEventId);
        presentation.OriginalEventBoostsCount = ScheduledEventsSnapshotModel.BoostsAvailableWhenGameWasStarted;
        rewards.Rewards.TotalEventPoints += cumulativeRewards.tickets;
      }

      RecordCumulativeRewardsForMetrics(cumulativeRewards, earnedCumulativeRewardsCount);
      GenerateRewardsFromDailyBattleRewards(cumulativeRewards, rewards.Rewards, presentation);
    }

    /// <summary>
    /// The completed-day count passed on marks every entry as cumulative in the tracker.
    /// </summary>
    private void RecordCumulativeRewardsForMetrics(DailyBattleRewards cumulativeRewards, int completedDays)
    {
      // A card reward counts as one unit whenever cardId is not the -1 sentinel.
      int cardRewardCount = cumulativeRewards.cardId != -1 ? 1 : 0;

      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Card, cardRewardCount, completedDays);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Pack, cumulativeRewards.pack.Count, completedDays);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.EventPoints, cumulativeRewards.tickets, completedDays);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Sparks, cumulativeRewards.sparks, completedDays);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Gem, cumulativeRewards.gems, completedDays);
    }

    private void RecordCurrentBattleRewardsForMetrics(DailyBattleRewards currentRewards)
    {
      int cardRewardCount = currentRewards.cardId != -1 ? 1 : 0;

      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Card, cardRewardCount);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Pack, currentRewards.pack.Count);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.EventPoints, currentRewards.tickets);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Sparks, currentRewards.sparks);
      RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType.Gem, currentRewards.gems);
    }

    private void RecordGameCurrencyRewardForMetrics(CopernicusGameCurrencyType gameCurrencyType, int rewardAmount, int? completedDays = null)
    {
      // Zero or negative amounts are never tracked, so reward types missing from a config leave no
      // entry.
      if (rewardAmount <= 0)
        return;

      // A non-null completedDays is the only thing that sends an entry to the cumulative tracker
      // instead of the single-battle one.
      bool isCumulativeReward = completedDays != null;
      if (isCumulativeReward)
        GameOverRewardsTrackerPayloadHolder.Payload.AddTrackedCumulativeDailyBattleGameOverReward(gameCurrencyType, completedDays.Value, rewardAmount);
      else
        GameOverRewardsTrackerPayloadHolder.Payload.AddTrackedSingleDailyBattleGameOverReward(gameCurrencyType, rewardAmount);
    }

    /// <summary>
    /// All three conditions must hold. A replayed battle earns nothing even when it is won.
    /// </summary>
    private bool ShouldGenerateRewards(GameOverCoordinationRequest request)
    {
      if (!WasDailyBattleGame(request))
        return false;

      if (!request.WonGame)
        return false;

      if (DailyBattleSnapshotModel.ReplayingBattle)
        return false;

      return true;
    }

    private bool WasDailyBattleGame(GameOverCoordinationRequest request)
    {
      return request.WasPveGame && request.PveMode == PveMode.DailyBattle;
    }

    /// <summary>
    /// Sparks and gems are added to both the totals and the presentation. Packs and cards are
    /// handled differently. Only the first pack id is shown, even though metrics count every pack.
    /// The pack itself is not added to the totals; a persisted flag is set instead. The card goes
    /// into CardIds unless it is -1.
    /// </summary>
    private void GenerateRewardsFromDailyBattleRewards(DailyBattleRewards battleRewards, Rewards rewards, RewardPresentation presentation)
    {
      rewards.Sparks += battleRewards.sparks;
      presentation.Sparks += battleRewards.sparks;
      rewards.Gems += battleRewards.gems;
      presentation.Gems += battleRewards.gems;
      if (battleRewards.pack.Count > 0)
      {
        presentation.PackId = battleRewards.pack[0];
        MarkPackExpected();
      }

      if (battleRewards.cardId != -1)
      {
        rewards.CardIds.Add(battleRewards.cardId);
        presentation.CardId = battleRewards.cardId;
      }
    }

    /// <summary>
    /// The flag is written and then persisted at once, so it survives a restart before the pack is
    /// delivered.
    /// </summary>
    private void MarkPackExpected()
    {
      LocalDataProvider.GetLocalData().AwaitingDailyBattleBoosterReward = true;
      LocalDataProvider.PersistLocalData();
    }

    private bool ShouldGenerateEventPointRewards(GameOverCoordinationRequest request)
    {
      // Any negative event id means no event; zero and above count as an active event.
      if (request.ActiveEventId < 0)
        return false;

      return true;
    }
  }
}
