/*
 * Collects a fixed set of player profile values into a new string-keyed dictionary on each call.
 * GetAttributes calls small helpers, and each reads one injected source: user tags and named
 * dates, saved local data, the inventory, quests, daily battles or the ad tracker. So every value
 * reflects state at call time, and nothing is cached between calls. All services arrive by
 * property injection, so every one must be set before GetAttributes runs, or the helper that reads
 * a missing one throws NullReferenceException.
 */
namespace BravoNor.Draper
{
  using System;
  using System.Collections.Generic;
  using System.Text;
  using AgeGate;
  using Cheats;
  using Common;
  using DailyBattle;
  using Engine.Data;
  using Game;
  using Identity;
  using Inventory;
  using LocalDataStore;
  using Multiplayer.Config;
  using Multiplayer.Networking;
  using Quests;
  using Store;
  using strange.extensions.injector.api;
  using Swrve;

  /// <summary>
  /// Builds the general profile attributes. Every value is a string, and counts use the "D" integer
  /// format.
  /// </summary>
  public class StaticDraperAttributesProvider : DraperAttributesProviderInterface
  {
    /// <summary>
    /// "F2" rounds to two decimals, e.g. 1.504 days gives "1.50". The no-argument ToString overload
    /// uses the current culture, so the decimal separator can be a comma.
    /// </summary>
    const string DAYS_SINCE_INSTALL_FORMAT = "F2";
    /// <summary>
    /// "D" prints an integer with no group separators, e.g. 12000 gives "12000", and a negative
    /// value keeps its minus sign.
    /// </summary>
    const string INTEGER_FORMAT = "D";

    [Inject]
    public AgeValidationService AgeValidationService { private get; set; }

    [Inject]
    public UserService UserService { private get; set; }

    [Inject]
    public IdentityProvider IdentityProvider { private get; set; }

    [Inject]
    public DebugConfig DebugConfig { private get; set; }

    [Inject]
    public BuildInfoProvider BuildInfoProvider { private get; set; }

    [Inject]
    public PlayerInventoryHolder PlayerInventoryHolder { private get; set; }

    [Inject]
    public LocalDataProvider LocalDataProvider { private get; set; }

    [Inject]
    public DateTimeFactory DateTimeFactory { private get; set; }

    [Inject]
    public SwrveCampaignGroupHolder SwrveCampaignGroupHolder { private get; set; }

    [Inject]
    public QuestProgressUtils QuestProgressUtils { private get; set; }

    [Inject]
    public QuestProvider QuestProvider { private get; set; }

    [Inject]
    public ManifestVersion ManifestVersion { private get; set; }

    [Inject]
    public ITimeSinceLastDraperAdTracker TimeSinceLastDraperAdTracker { private get; set; }

    [Inject]
    public DailyBattleProgressUtility DailyBattleProgressUtility { private get; set; }

    [Inject]
    public DailyBattleUtility DailyBattleUtility { private get; set; }

    public virtual Dictionary<string, string> GetAttributes()
    {
        // Keys are fixed, and the dictionary initializer throws if one is repeated. Each key is
        // read once per call, so every value is computed when this method runs.
        return new Dictionary<string, string>
        {
            { "AgeVerified", AgeValidationService.IsAgeCompliant().ToString() },
            { "AssetVersion", ManifestVersion.GetValue().ToString() },
            { "uuid", IdentityProvider.GetIdentity() },
            { "ClientTest", DebugConfig.DraperClientTestAttribute.ToString() },
            { "ClientVersion", BuildInfoProvider.GetBuildVersion() },
            { "DaysSinceInstall", GetDaysSinceInstall() },
            { "PrimarySide", GetPrimarySide() },
            { "TotGems", GetTotalGems() },
            { "TotPlantPvEWins", GetTotalPlantPvEWinsString() },
            { "TotZombiePvEWins", GetTotalZombiesPvEWinsString() },
            { "ConsecutivePVEWins", GetConsecutivePveWinsString() },
            { "ConsecutivePVPWins", GetConsecutivePvpWinsString() },
            { "ConsecutivePVELoss", GetConsecutivePveLossesString() },
            { "ConsecutivePVPLoss", GetConsecutivePvpLossesString() },
            { "SessionWinsP", GetPlantWinsSinceSessionStartString() },
            { "SessionWinsZ", GetZombieWinsSinceSessionStartString() },
            { "gamesPlayed", GetTotalGamesPlayed() },
            { "TotQuestComplete", GetTotalQuestCompletionsString() },
            { "DaysSinceLastQuest", GetDaysSinceLastQuestCompleted() },
            { "AbTests", SwrveCampaignGroupHolder.GetGroupsForDraper() },
            { "Rated", HasPlayerClickedOnRateUsAd() },
            { "DaysSincePvP", GetDaysSinceLastPvpString() },
            { "Currency", GetLocalCurrency() },
            { "QuestLinearProgression", QuestProgressUtils.GetLinearQuestProgress().ToString(INTEGER_FORMAT) },
            { "QuestsActive", GetActiveQuestsString() },
            { "TimeSinceAd", GetMinutesSinceLastAdString() },
            { "DaysSinceLastSession", GetDaysSinceLastSessionString() },
            { "BOTDAttempt", GetBattleOfTheDayAttemptCountString() },
            { "BOTDComplete", GetIsTodaysBattleOfTheDayCompleteString() },
            { "TOTBOTDComplete", GetBattleOfTheDayDaysCompleteThisWeekString() },
        };
    }

    /// <summary>
    /// Fractional days to two places, e.g. 36 hours gives "1.50". This reads the system clock and
    /// not DateTimeFactory.
    /// </summary>
    string GetDaysSinceInstall()
    {
        // An install time later than the system clock gives a negative result, e.g. "-0.25".
        var daysSinceInstall =
            (DateTime.UtcNow - PlayerInventoryHolder.GetLocalPlayerInventory().GetInstallDateTime()).TotalDays;
        return daysSinceInstall.ToString(DAYS_SINCE_INSTALL_FORMAT);
    }

    string GetPrimarySide()
    {
      // Both tags are read as ints and compared directly, so the result depends only on these two
      // counters.
      int numGamesPlanted = UserService.GetTagValue(UserTag.TotalPlantPvEWins);
      int numGamesZombies = UserService.GetTagValue(UserTag.TotalZombiePvEWins);
      // A tie, including zero wins on both sides, reports "zombies".
      return numGamesPlanted > numGamesZombies ? "plants" : "zombies";
    }

    string GetTotalGems()
    {
      var inventory = PlayerInventoryHolder.GetLocalPlayerInventory();
      // Both fields are read from the same inventory object fetched once.
      var totalGems = (inventory.GemsEarned + inventory.GemsPurchased);
      return totalGems.ToString(INTEGER_FORMAT);
    }

    string GetTotalPlantPvEWinsString()
    {
      return GetTagValue(UserTag.TotalPlantPvEWins);
    }

    /// <summary>
    /// Shared by the plant, zombie and quest totals so that all of them use the "D" format.
    /// </summary>
    string GetTagValue(UserTag tag)
    {
        return UserService.GetTagValue(tag).ToString(INTEGER_FORMAT);
    }

    string GetTotalZombiesPvEWinsString()
    {
      return GetTagValue(UserTag.TotalZombiePvEWins);
    }

    /// <summary>
    /// Comma-joined PvE and PvP values, e.g. "3,0".
    /// </summary>
    string GetConsecutiveWinsString()
    {
      var consecutiveWins = string.Format("{0},{1}",
        GetConsecutivePveWinsString(),
        GetConsecutivePvpWinsString());
      return consecutiveWins;
    }

    string GetConsecutiveLossesString()
    {
      // Same layout as the wins string, PvE first and then PvP, e.g. "0,2".
      var consecutiveWins = string.Format("{0},{1}",
        GetConsecutivePveLossesString(),
        GetConsecutivePvpLossesString());
      return consecutiveWins;
    }

    string GetConsecutivePveWinsString()
    {
      // Each of these helpers calls GetLocalData again rather than sharing one read, so the values
      // in one GetAttributes call come from separate reads.
      return LocalDataProvider.GetLocalData().ConsecutivePveWins.ToString(INTEGER_FORMAT);
    }

    string GetConsecutivePvpWinsString()
    {
      return LocalDataProvider.GetLocalData().ConsecutivePvpWins.ToString(INTEGER_FORMAT);
    }

    string GetConsecutivePveLossesString()
    {
      return LocalDataProvider.GetLocalData().ConsecutivePveLosses.ToString(INTEGER_FORMAT);
    }

    string GetConsecutivePvpLossesString()
    {
      return LocalDataProvider.GetLocalData().ConsecutivePvpLosses.ToString(INTEGER_FORMAT);
    }

    string GetPlantWinsSinceSessionStartString()
    {
        return LocalDataProvider.GetLocalData().PlantWinsSinceSessionStart.ToString(INTEGER_FORMAT);
    }

    string GetZombieWinsSinceSessionStartString()
    {
        return LocalDataProvider.GetLocalData().ZombieWinsSinceSessionStart.ToString(INTEGER_FORMAT);
    }

    /// <summary>
    /// Counts games won on both sides, not games played.
    /// </summary>
    string GetTotalGamesPlayed()
    {
      // Adds the two win tags as ints, so "gamesPlayed" always equals the sum of the
      // TotPlantPvEWins and TotZombiePvEWins values reported in the same call.
      var totalGamesWon = UserService.GetTagValue(UserTag.TotalPlantPvEWins) + UserService.GetTagValue(UserTag.TotalZombiePvEWins);
      return totalGamesWon.ToString(INTEGER_FORMAT);
    }

    string GetTotalQuestCompletionsString()
    {
        return GetTagValue(UserTag.TotalQuestCompletions);
    }

    string GetDaysSinceLastQuestCompleted()
    {
      // GetDate returns a nullable date, and a null becomes "0" through WholeDaysSincePlus1.
      var dateCompleted = UserService.GetDate(NamedDates.LastQuestCompleted);
      var daysSinceQuestCompleted = WholeDaysSincePlus1(dateCompleted);
      return daysSinceQuestCompleted.ToString(INTEGER_FORMAT);
    }

    string GetDaysSinceLastPvpString()
    {
      // Same rule as quests: "0" means no PvP date was stored, and "1" means under one day ago.
      var dateCompleted = UserService.GetDate(NamedDates.LastPvpGamePlayed);
      var daysSincePvP = WholeDaysSincePlus1(dateCompleted);
      return daysSincePvP.ToString(INTEGER_FORMAT);
    }

    /// <summary>
    /// Returns 0 when the date was never recorded, and at least 1 otherwise. Anything under one day
    /// ago gives 1, and 2.3 days gives 3. This keeps "never" apart from "today".
    /// </summary>
    int WholeDaysSincePlus1(DateTime? dateCompleted)
    {
      if (dateCompleted != null)
      {
        // A date up to one day in the future also yields 0, e.g. -0.5 + 1 = 0.5 floors to 0, the
        // same as a missing date.
        double daysSincePlus1 = Math.Floor(DaysSinceDateTime(dateCompleted.GetValueOrDefault()) + 1);
        return (int) daysSincePlus1;
      }
      return 0;
    }

    double DaysSinceDateTime(DateTime dateTime)
    {
      // Uses the DateTimeFactory clock, unlike GetDaysSinceInstall, so a clock supplied through
      // DateTimeFactory controls all the day counts that come through here.
      return DateTimeFactory.UtcNow().Subtract(dateTime).TotalDays;
    }

    private string HasPlayerClickedOnRateUsAd()
    {
      // bool.ToString gives "True" or "False" with a capital first letter.
      return LocalDataProvider.GetLocalData().ClickedOnRateUsDraperAd.ToString();
    }

    private string GetLocalCurrency()
    {
      var localCurrency = LocalDataProvider.GetLocalData().LocalCurrency;
      // Null and empty both map to "Unknown", but a whitespace-only value passes through
      // unchanged.
      if (String.IsNullOrEmpty(localCurrency))
      {
        localCurrency = "Unknown";
      }
      return localCurrency;
    }

    /// <summary>
    /// Lower-cased ids of active quests not yet claimed, comma-separated with no trailing comma.
    /// Returns "" when none remain.
    /// </summary>
    private string GetActiveQuestsString()
    {
        // only return quests that aren't claimed
        var filteredActiveQuests = new List<string>();
        // The output order follows the order that GetActiveQuests returns.
        var activeQuests = QuestProvider.GetActiveQuests();

        foreach (var activeQuest in activeQuests)
        {
            // The state is recomputed for each quest on every call. Only Claimed is excluded, so
            // quests in every other state are reported.
            if (QuestProgressUtils.GetUpdatedProgressionState(activeQuest) != QuestProgression.ProgressionState.Claimed)
            {
                filteredActiveQuests.Add(activeQuest);
            }
        }

        var builder = new StringBuilder();
        for (int i = 0; i < filteredActiveQuests.Count; i++)
        {
            string questId = filteredActiveQuests[i].ToLowerInvariant();
            // The comma goes after every id except the last, e.g. two ids "QA" and "QB" give
            // "qa,qb", and one id gives no comma at all.
            builder.AppendFormat("{0}", i < filteredActiveQuests.Count - 1 ? questId + "," : questId);
        }
        return builder.ToString();
    }

    string GetMinutesSinceLastAdString()
    {
        // Int32.MaxValue when no promotion has been shown this session.
        return TimeSinceLastDraperAdTracker.MinutesSinceLastAdShown.ToString();
    }

    /// <summary>
    /// Whole days, truncated, since the stored session start. Returns "0" when none is stored.
    /// </summary>
    string GetDaysSinceLastSessionString()
    {
        var lastSessionTime = UserService.GetDate(NamedDates.LastSessionStarted);
        if (lastSessionTime.HasValue == false)
        {
            return "0";
        }
        // The cast truncates toward zero, so 2.9 days gives "2", whereas WholeDaysSincePlus1 would
        // give 3 for the same span. A future date under one day ahead also gives "0".
        return ((Int32)(DateTimeFactory.UtcNow() - lastSessionTime.Value).TotalDays).ToString();
    }

    string GetBattleOfTheDayAttemptCountString()
    {
        var localData = LocalDataProvider.GetLocalData();
        // The default ToString prints the same digits as "D" for an integer.
        return localData.NumberOfTodaysDailyBattleAttempts.ToString();
    }

    /// <summary>
    /// "1" only when the battle at today's index in the current cycle is complete. Returns "0" when
    /// there is no cycle.
    /// </summary>
    string GetIsTodaysBattleOfTheDayCompleteString()
    {
        var battleIndex = 0;
        // The out call assigns battleIndex, and the value is used only when a cycle is found.
        var cycle = DailyBattleUtility.FindCurrentCycleAndBattleIndex(out battleIndex);
        if (cycle == null)
        {
            return "0";
        }
        // Completion is looked up by the cycle id converted to a string plus the battle index.
        var isComplete = DailyBattleProgressUtility.IsBattleComplete(cycle.Id.ToString(), battleIndex);
        return isComplete ? "1" : "0";
    }

    /// <summary>
    /// Completed battles in the current cycle, or "0" when there is no cycle.
    /// </summary>
    string GetBattleOfTheDayDaysCompleteThisWeekString()
    {
        var cycle = DailyBattleUtility.FindCurrentCycle();
        if (cycle == null)
        {
            return "0";
        }
        // Counts only within the current cycle, so the value follows the cycle rather than a
        // calendar week.
        return DailyBattleProgressUtility.GetCompletedBattleCountInCycle(cycle.Id.ToString()).ToString();
    }
  }
}
