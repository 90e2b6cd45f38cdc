/*
 * Adds the daily-battle debug menu scope and passes entry building to the injected entry-set
 * builder.
 */
using BravoNor.Utilities;

namespace BravoNor.DailyBattle
{
  public class DailyBattleDebugScopeCommand : AddDebugMenuScopeCommand
  {
    [Inject]
    public DailyBattleDebugEntrySetBuilder RelevantSet { private get; set; }

    protected override void BuildEntries(DebugMenuEntrySet entrySet)
    {
      RelevantSet.AddEntries(entrySet);
    }
  }
}
