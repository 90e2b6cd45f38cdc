/*
 * Builds a Funnel table payload from the injected funnel event and sends it.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFunnelEventCommand : HeroesCommand
    {
        public SendCopernicusFunnelEventCommand() { }
        
        
        [Inject]
        public CopernicusFunnelEvent CopernicusFunnelEvent { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
        
        public override void Execute()
        {
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Funnel);
            
            // A fixed funnel version tag sent with every event from this command.
            payload["FunnelVersion"] = 3;
            // The funnel step is sent twice, as its enum number and as its name. Renaming a member
            // therefore changes EventName but not EventNumber, and renumbering does the reverse.
            payload["EventNumber"] = (int)CopernicusFunnelEvent.FunnelEvent;
            payload["EventName"] = CopernicusFunnelEvent.FunnelEvent.ToString();
            payload["TimeToComplete"] = CopernicusFunnelEvent.TimeToComplete;
            payload["ActionTaken"] = CopernicusFunnelEvent.ActionTaken;
            payload["EventSubtype"] = CopernicusFunnelEvent.EventSubtype;
            
            CopernicusClient.SendMetric(CopernicusTables.Funnel, payload);
        }
    }
}
