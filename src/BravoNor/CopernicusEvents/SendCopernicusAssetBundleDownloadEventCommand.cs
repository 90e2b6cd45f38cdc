/*
 * Copies each field of the injected asset bundle download event onto a base payload and sends it
 * to the Patch table.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusAssetBundleDownloadEventCommand : HeroesCommand
    {
        public SendCopernicusAssetBundleDownloadEventCommand() { }
        
        [Inject]
        public CopernicusAssetBundleDownloadEvent CopernicusAssetBundleDownloadEvent { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            // Uses the generic base payload rather than the per-table builder used by the other
            // senders here. Indexer assignment below overwrites any key the base payload already
            // has, where Hashtable.Add would throw.
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayload();
            payload["AssetBundlePath"] = CopernicusAssetBundleDownloadEvent.AssetBundleUrlPath;
            payload["DownloadDuration"] = CopernicusAssetBundleDownloadEvent.DownloadDurationMilliseconds;
            payload["DownloadCount"] = CopernicusAssetBundleDownloadEvent.DownloadCount;
            payload["DownloadSizeBytes"] = CopernicusAssetBundleDownloadEvent.DownloadSizeBytes;
            // Error fields are copied as given, so a successful download sends whatever the event
            // holds in them.
            payload["ErrorMessage"] = CopernicusAssetBundleDownloadEvent.ErrorMessage;
            payload["ErrorCode"] = CopernicusAssetBundleDownloadEvent.ErrorCode;
            payload["OnWifi"] = CopernicusAssetBundleDownloadEvent.OnWifi;
            payload["AssetBundleVersion"] = CopernicusAssetBundleDownloadEvent.AssetBundleVersion;
            payload["EventType"] = CopernicusAssetBundleDownloadEvent.EventType;
            CopernicusClient.SendMetric(CopernicusTables.Patch, payload);
        }
    }
}
