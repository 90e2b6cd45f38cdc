/*
 * Serializable settings types for scheduled events: one event's configuration with its card, dates
 * and point thresholds, plus groups of store SKUs per point threshold and per event boost. Each
 * type overrides ToString for readable output. The only logic beyond formatting is picking an
 * event's next point threshold.
 */
using System.Collections.Generic;
using System.Text;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.ScheduledEvents
{
    [System.Serializable]
    public class EventConfiguration
    {
        public string Name;
        [ReadOnly]
        public int EventId;
        [ReadOnly]
        public int Card;
        [ReadOnly]
        public long StartDate;
        [ReadOnly]
        public long EndDate;
        /// <summary>
        /// Defaults to four ascending thresholds. GetNextThreshold expects ascending order, and an
        /// empty list makes it throw.
        /// </summary>
        public List<int> Thresholds = new List<int> { 25, 50, 75, 100 };

        public override string ToString()
        {
            return string.Format("EventConfiguration {{Name: {0}, EventId: {1}, StartDate: {2}, EndDate: {3}, Card: {4}, Thresholds: {5}}}",
                Name, EventId, StartDate, EndDate, Card, GenerateThresholdString());
        }

        /// <summary>
        /// Joins the thresholds with commas inside brackets; the defaults give [25, 50, 75, 100].
        /// </summary>
        private string GenerateThresholdString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("[");
            for (var i = 0; i < Thresholds.Count; i++)
            {
                stringBuilder.Append(Thresholds[i]);
                if (i != Thresholds.Count - 1)
                {
                    stringBuilder.Append(", ");
                }
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns the first threshold strictly above the current count. With the defaults, 30
        /// gives 50, and 50 gives 75 because an equal count moves on.
        /// </summary>
        public int GetNextThreshold(int currentEventPointCount)
        {
            for (int i = 0; i < Thresholds.Count; i++)
            {
                var threshold = Thresholds[i];
                if (currentEventPointCount < threshold)
                {
                    return threshold;
                }
            }

            // At or past the last threshold, the last one is returned rather than a higher value;
            // for example, 120 gives 100.
            return Thresholds[Thresholds.Count - 1];
        }
    }

    [System.Serializable]
    public class EventPointSkuGroup
    {
        public string Name;
        public List<EventPointThresholdSkus> Thresholds = new List<EventPointThresholdSkus>();

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("EventPointSkuGroup {{Name: {0}, Skus:}}", Name);
            for (var j = 0; j < Thresholds.Count; j++)
            {
                // Each threshold's list index and its SKUs are printed on separate lines; the
                // index, not a point value, labels the threshold.
                stringBuilder.AppendFormat("\n - Threshold: {0}", j);
                stringBuilder.AppendFormat("\n  - {0}", Thresholds[j]);
            }
            return stringBuilder.ToString();
        }
    }

    [System.Serializable]
    public class EventBoostSkuGroup
    {
        public string Name;
        public List<string> Skus = new List<string>();

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendFormat("Name: {0}", Name);
            for (var j = 0; j < Skus.Count; j++)
            {
                // A comma goes before every SKU except the first, so there is no trailing comma.
                stringBuilder.AppendFormat("{0}{1}", j > 0 ? "," : string.Empty, Skus[j]);
            }
            return stringBuilder.ToString();
        }
    }

    [System.Serializable]
    public class EventPointThresholdSkus
    {
        public List<string> Skus = new List<string>();

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            for (var j = 0; j < Skus.Count; j++)
            {
                // Same comma joining as the boost group, with no name prefix; an empty list gives
                // an empty string.
                stringBuilder.AppendFormat("{0}{1}", j > 0 ? "," : string.Empty, Skus[j]);
            }
            return stringBuilder.ToString();
        }
    }
}
