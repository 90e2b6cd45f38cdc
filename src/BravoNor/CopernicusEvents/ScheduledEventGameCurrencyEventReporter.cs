/*
 * Builds scheduled-event game currency events and dispatches each one through the game currency
 * signal, after writing a verbose METRICS log line. All four report methods set Source to Event
 * and differ in currency type, subtype and amount. A card earned uses the card GUID as its
 * subtype, and purchased points sum the eventPoints items of a SKU. Gem refills of boosts report
 * the gems spent, and earned points report the points directly. None of them sets a balance.
 */
using BravoNor.Engine;
using ValidationAndParsing;

namespace BravoNor.CopernicusEvents
{
    public class ScheduledEventGameCurrencyEventReporter : IScheduledEventGameCurrencyEventReporter
    {
        public ScheduledEventGameCurrencyEventReporter() { }
        
        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }
        
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        /// <summary>
        /// Amount defaults to one card; the GUID is sent as its decimal string in SubType.
        /// </summary>
        public void ReportEventCardEarned(int cardGuid, int amount = 1)
        {
            var copernicusEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Event,
                Type = CopernicusGameCurrencyType.Card,
                SubType = cardGuid.ToString(),
                Amount = amount
            };
            
            ChannelLogger.LogVerbose("METRICS", $"Reporting {copernicusEvent}");
            
            SendCopernicusGameCurrencyEventSignal.Dispatch(copernicusEvent);
        }

        /// <summary>
        /// The summed eventPoints quantity is reported even when it is zero. For example, a SKU
        /// with no eventPoints items still dispatches an event with Amount 0.
        /// </summary>
        public void ReportEventPointsPurchased(Sku eventPointsSku)
        {
            int totalPointsPurchased = GetTotalEventPointsPurchased(eventPointsSku.FulfillmentItems);
            
            var copernicusEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Event,
                Type = CopernicusGameCurrencyType.EventPoints,
                SubType = "PointsPurchased",
                Amount = totalPointsPurchased
            };
            
            ChannelLogger.LogVerbose("METRICS", $"Reporting {copernicusEvent} points purchased");
            
            SendCopernicusGameCurrencyEventSignal.Dispatch(copernicusEvent);
        }

        /// <summary>
        /// Amount is the number of gems spent, not a count of boosts.
        /// </summary>
        public void ReportBoostRefilledWithGems(int gemsSpent)
        {
            var copernicusEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Event,
                Type = CopernicusGameCurrencyType.Gem,
                SubType = "Boost",
                Amount = gemsSpent
            };
            
            ChannelLogger.LogVerbose("METRICS", $"Reporting {copernicusEvent}");
            
            SendCopernicusGameCurrencyEventSignal.Dispatch(copernicusEvent);
        }

        /// <summary>
        /// The PointsEarned subtype separates these events from purchases, which share the
        /// EventPoints type.
        /// </summary>
        public void ReportEventPointsEarned(int pointsEarned)
        {
            var copernicusEvent = new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.Event,
                Type = CopernicusGameCurrencyType.EventPoints,
                SubType = "PointsEarned",
                Amount = pointsEarned
            };
            
            ChannelLogger.LogVerbose("METRICS", $"Reporting {copernicusEvent} points earned");
            
            SendCopernicusGameCurrencyEventSignal.Dispatch(copernicusEvent);
        }

        /// <summary>
        /// Sums Quantity over items whose FulfillmentType is exactly eventPoints, a case-sensitive
        /// comparison. For example, items of eventPoints 100, gems 50 and eventPoints 25 give 125.
        /// </summary>
        private int GetTotalEventPointsPurchased(System.Collections.Generic.IEnumerable<FulfillmentItem> fulfillmentItems)
        {
            int totalEventPoints = 0;
            
            foreach (FulfillmentItem item in fulfillmentItems)
            {
                if (item.FulfillmentType == "eventPoints")
                {
                    totalEventPoints += item.Quantity;
                }
            }
            
            return totalEventPoints;
        }
    }
}
