/*
 * Copies a day marker's label and its current, completed and missed flags onto the view.
 */
using BravoNor.UI;

namespace BravoNor.DailyBattle
{
  public class DailyBattleDayMarkerAdapter : ViewDataAdapter<DailyBattleDayMarkerView, DailyBattleDayMarkerData>
  {
    public void Apply(DailyBattleDayMarkerView view, ref DailyBattleDayMarkerData data)
    {
      view.SetLabel(data.Label);
      view.SetCurrent(data.IsCurrent);
      view.SetCompleted(data.IsCompleted);
      view.SetMissed(data.IsMissed);
    }
  }
}
