/*
 * Sends the injected gameplay tracker's payload items to the tracker's table. The PvP sampling key
 * provider is passed only when that table is Gameplay_PvP, so only PvP gameplay metrics use the
 * sampling overload.
 */
using System.Collections;
using LanroNix.Copernicus;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.PVP;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusGameplayEventCommand : HeroesCommand
    {
        public SendCopernicusGameplayEventCommand() { }
        
        [Inject]
        public IGameplayTrackerPayload GamePlayTrackerPayload { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

        [Inject]
        public PvpSamplingKeyProvider SamplingKeyProvider { private get; set; }
        
        public override void Execute()
        {
            bool isPvp = GamePlayTrackerPayload.Table == BravoNor.Common.CopernicusTables.Gameplay_PvP;
            // The payload is built before the branch, so both paths send the same items.
            Hashtable payload = GamePlayTrackerPayload.GetPayloadItems();
            
            if (isPvp)
            {
                CopernicusClient.SendMetric(GamePlayTrackerPayload.Table, payload, SamplingKeyProvider);
            }
            else
            {
                CopernicusClient.SendMetric(GamePlayTrackerPayload.Table, payload);
            }
        }
    }
}
