/*
 * Connects the generic adapting test controller to the day-marker view, data and adapter types.
 */
using BravoNor.UI;

namespace BravoNor.DailyBattle
{
  public class DailyBattleDayMarkerTestController : ViewDataAdaptingTestController<DailyBattleDayMarkerView, DailyBattleDayMarkerData, DailyBattleDayMarkerAdapter>
  {
  }
}
