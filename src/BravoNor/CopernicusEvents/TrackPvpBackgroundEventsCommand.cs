/*
 * Sends a PvP background row tagged with the matchmaking ticket as MatchID, and passes the
 * sampling key provider along with the send. Other match types send nothing.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class TrackPvpBackgroundEventsCommand : HeroesCommand
    {
        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public PvpModel PvpModel { private get; set; }
        [Inject] public MatchType MatchType { private get; set; }
        [Inject] public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public const string MATCHID_KEY = "MatchID";

        public override void Execute()
        {
            if (MatchType.IsPvp())
            {
                Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayload();
                // Hashtable.Add throws if the base payload already holds a MatchID key, unlike the
                // indexer writes the other senders use.
                payload.Add(MATCHID_KEY, PvpModel.MatchmakingTicket);
                CopernicusClient.SendMetric(CopernicusTables.PvpBackgroundEvent, payload, SamplingKeyProvider);
            }
        }
    }
}
