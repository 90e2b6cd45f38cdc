/*
 * Builds and sends one funnel-table metric for a quest funnel event, then restarts the funnel
 * timer. The base payload from the builder gets the event's number, quest id and type, the time
 * tracked for this event, and the player's age. The elapsed time is read before the reset, so the
 * reset only affects the next event's measurement.
 */
using BravoNor.Application;
using BravoNor.AgeGate;
using BravoNor.Common;
using BravoNor.Progression;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusFuQuestEventCommand : HeroesCommand
    {
        [Inject]
        public CopernicusFuQuestEvent CopernicusFuQuestEvent { private get; set; }
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        [Inject]
        public AgeValidationService AgeValidationService { private get; set; }
        [Inject]
        public FunnelProgressTracker FunnelProgressTracker{ private get; set; }
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            var data = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Funnel);
            data["FunnelVersion"] = 3;
            data["EventNumber"] = CopernicusFuQuestEvent.FunnelNumber;
            data["EventName"] = CopernicusFuQuestEvent.QuestID;
            data["EventType"] = CopernicusFuQuestEvent.EventType;
            data["TimeToComplete"] = FunnelProgressTracker.GetMillisecondsSpentSoFarOnCurrentEvent();
            // ActionTaken is always false here, and the EventSubtype column carries the age value.
            data["ActionTaken"] = false;
            data["EventSubtype"] = AgeValidationService.GetAge();
            CopernicusClient.SendMetric(CopernicusTables.Funnel, data);

            FunnelProgressTracker.ResetTimeSpentSoFarOnCurrentEvent();
        }
    }
}
