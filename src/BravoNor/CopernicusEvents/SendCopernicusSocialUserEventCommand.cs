/*
 * Sends one Social row: the table's base payload gets the event's FBID, FBFriends and
 * InGameFriends values added, then it goes to the metrics client.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusSocialUserEventCommand : HeroesCommand
    {
        [Inject] public CopernicusSocialUserEvent CopernicusSocialUserEvent { private get; set; }
        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            // The indexer writes below overwrite any same-named keys the base payload already
            // holds.
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Social);
            payload["FBID"] = CopernicusSocialUserEvent.FbId;
            payload["FBFriends"] = CopernicusSocialUserEvent.FbFriends;
            payload["InGameFriends"] = CopernicusSocialUserEvent.InGameFriends;

            CopernicusClient.SendMetric(CopernicusTables.Social, payload);
        }
    }
}
