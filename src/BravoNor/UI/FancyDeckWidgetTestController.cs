/*
 * Flips the button panel flag on the test data and reapplies it to the view.
 */
using UnityEngine;
 
namespace BravoNor.UI
{
    public class FancyDeckWidgetTestController : ViewDataAdaptingTestController<FancyDeckWidgetView, FancyDeckWidgetData, FancyDeckWidgetViewAdapter>
    {
        public void ToggleButtonPanel()
        {
            TestData.IsButtonPanelVisible = !TestData.IsButtonPanelVisible;
            ApplyTestData();
        }
    }
}
