/*
 * Loads the daily-battle system config once, through the injected reader, and caches it for later
 * calls.
 */
using BravoNor.Game;

namespace BravoNor.DailyBattle
{
  public class DailyBattleConfigDataService
  {
    public const string DAILY_BATTLE_CONFIG_ASSET_PATH = "DataAssets/DailyBattle/";
    public const string DAILY_BATTLE_CONFIG_ASSET_NAME = "DailyBattles";

    private DailyBattleSystemConfig LoadedSystemConfig;

    [Inject]
    public DailyBattleConfigDataReaderService DailyBattleConfigDataReaderService { private get; set; }

    public DailyBattleSystemConfig GetDailyBattleSystemConfig()
    {
      // Only a non-null result is cached, so if the reader returns null the next call loads again.
      if (LoadedSystemConfig != null)
        return LoadedSystemConfig;

      try
      {
        LoadedSystemConfig = DailyBattleConfigDataReaderService.GetData(DAILY_BATTLE_CONFIG_ASSET_NAME);
      }
      catch (MissingJsonException)
      {
        // A missing asset becomes a general exception naming the full path, here
        // "DataAssets/DailyBattle/DailyBattles".
        throw new System.Exception($"Can't load DailyBattleSystemConfig at {DAILY_BATTLE_CONFIG_ASSET_PATH}{DAILY_BATTLE_CONFIG_ASSET_NAME}");
      }

      return LoadedSystemConfig;
    }
  }
}
