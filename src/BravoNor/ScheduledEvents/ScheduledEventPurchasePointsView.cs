/*
 * Holds the SKU and event id for a points purchase, wraps the gem cost label as settable text, and
 * raises PurchaseEventsPointsSignal when the purchase tap handler runs.
 */
using BravoNor.Common;
using ValidationAndParsing;
using BravoNor.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using BravoNor.Engine;
using TMPro;

namespace BravoNor.ScheduledEvents
{
    public class ScheduledEventPurchasePointsView : View
    {
        public Sku Sku;
        public int EventId;
        public SettableText CostSettableText;
        public TextMeshProUGUI GemsCostText;
        
        public Signal PurchaseEventsPointsSignal = new Signal();

        public void OnPurchaseEventsPointsTapped()
        {
            PurchaseEventsPointsSignal.Dispatch();
        }

        /// <summary>
        /// The wrapper is created before base Awake, so CostSettableText is set before the base
        /// view's setup runs.
        /// </summary>
        protected override void Awake()
        {
            CostSettableText = new TextMeshProUguiSettableText(GemsCostText);
            base.Awake();
        }
    }
}
