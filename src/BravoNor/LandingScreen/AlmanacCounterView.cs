/*
 * Shows a counter as "value/MaxValue", with the maximum configured on the view. Example: 12 with
 * MaxValue 40 shows "12/40".
 */
using TMPro;
using strange.extensions.mediation.impl;

namespace BravoNor.LandingScreen
{
    public class AlmanacCounterView : View
    {
        public TextMeshProUGUI Text;
        public int MaxValue;

        public void SetCounterValue(int counter)
        {
            Text.text = string.Format("{0}/{1}", counter, MaxValue);
        }
    }
}
