/*
 * Tags PvP matchmaking progress events with a per-session GUID and the current matchmaking ticket,
 * then sends them to the PvP match progress table with the PvP sampling key provider.
 * BeginTracking has to run before Send, or the session id column holds null.
 */
namespace BravoNor.CopernicusEvents
{
    using System;
    using System.Collections;
    using Common;
    using PVP;
    using LanroNix.Copernicus;
    using Multiplayer.Networking;

    public class PvPMatchProgressTracker
    {
        public const string PVP_MM_PROGRESS_EVENT_KEY = "Event";
        public const string PVP_MM_PROGRESS_GUID_KEY = "PvPSessionID";
        public const string PVP_MM_PROGRESS_MATCHID_KEY = "MatchID";

        public string SessionGuid;

        [Inject]
        public CopernicusDataMergerAndSender CopernicusDataMergerAndSender { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }

        public virtual void BeginTracking()
        {
            SessionGuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Hashtable.Add throws if a key is already present, so the table passed in must not
        /// already hold any of these three keys.
        /// </summary>
        public virtual void PopulatePayload(Hashtable hashTable, PvPMatchProgressMetricsEvent eventType)
        {
            hashTable.Add(PVP_MM_PROGRESS_GUID_KEY, SessionGuid);
            hashTable.Add(PVP_MM_PROGRESS_EVENT_KEY, eventType.ToString());
            hashTable.Add(PVP_MM_PROGRESS_MATCHID_KEY, PvpModel.MatchmakingTicket);
        }

        public virtual void Send(PvPMatchProgressMetricsEvent eventType)
        {
            var payload = new Hashtable();
            PopulatePayload(payload, eventType);

            CopernicusDataMergerAndSender.Send(
                CopernicusTables.PvP_Match_Progress,
                payload,
                SamplingKeyProvider);
        }
    }
}
