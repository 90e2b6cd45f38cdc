/*
 * Sends an analytics row after merging the caller's payload with the full base payload. The two
 * Send overloads differ only in whether a sampling key provider is passed on to the client.
 */
using System.Collections;
using BravoNor.Common;
using BravoNor.CopernicusEvents;

namespace BravoNor.CopernicusEvents
{
    public class CopernicusDataMergerAndSender
    {
        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public virtual void Send(CopernicusTables table, Hashtable payload)
        {
            Hashtable completePayload = MergePayloadToBasePayload(payload);
            CopernicusClient.SendMetric(table, completePayload);
        }

        public virtual void Send(CopernicusTables table, Hashtable payload, LanroNix.Copernicus.SamplingKeyProvider samplingKeyProvider)
        {
            Hashtable completePayload = MergePayloadToBasePayload(payload);
            CopernicusClient.SendMetric(table, completePayload, samplingKeyProvider);
        }

        /// <summary>
        /// Uses BuildBasePayload, so every base field is included whatever the table is. The
        /// per-table mapping is not applied here.
        /// </summary>
        private Hashtable MergePayloadToBasePayload(Hashtable payload)
        {
            Hashtable basePayloadTable = CopernicusBasePayloadBuilder.BuildBasePayload();
            return HashtableMerger.Merge(payload, basePayloadTable);
        }
    }
}
