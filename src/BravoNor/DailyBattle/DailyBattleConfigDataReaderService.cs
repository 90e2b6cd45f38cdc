/*
 * Points the JSON loader for the daily-battle system config at the folder constant held by
 * DailyBattleConfigDataService.
 */
using BravoNor.Game;

namespace BravoNor.DailyBattle
{
  public class DailyBattleConfigDataReaderService : JsonDataService<DailyBattleSystemConfig>
  {
    protected override string GetRelativePath()
    {
      return DailyBattleConfigDataService.DAILY_BATTLE_CONFIG_ASSET_PATH;
    }
  }
}
