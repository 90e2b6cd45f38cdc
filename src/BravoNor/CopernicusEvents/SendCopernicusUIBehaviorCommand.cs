/*
 * Turns one UI behavior event into a UIBehavior row on top of the table's base payload and sends
 * it through the metrics client.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusUIBehaviorCommand : HeroesCommand
    {
        [Inject] public CopernicusClient CopernicusClient { private get; set; }
        [Inject] public CopernicusUIBehaviorEvent CopernicusUIBehaviorEvent { private get; set; }
        [Inject] public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.UIBehavior);
            // Entry source and type go out as their enum names, not numbers. TimeEngaged and both
            // subtypes pass through unchanged, so a null subtype stays null.
            payload["EntrySource"] = CopernicusUIBehaviorEvent.EntrySource.ToString();
            payload["Type"] = CopernicusUIBehaviorEvent.Type.ToString();
            payload["TimeEngaged"] = CopernicusUIBehaviorEvent.TimeEngaged;
            payload["Subtype"] = CopernicusUIBehaviorEvent.Subtype;
            payload["Subtype2"] = CopernicusUIBehaviorEvent.Subtype2;
            payload["FBID"] = string.Empty;

            CopernicusClient.SendMetric(CopernicusTables.UIBehavior, payload);
        }
    }
}
