/*
 * Copies the injected ecommerce event onto the Ecomm table base payload and sends it. The payload
 * covers player context (lifetime games, PvP and PvE Elo, last node played) and the transaction
 * (SKU, type, dollar amount, id, result, where purchased).
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusEcommEventCommand : HeroesCommand
    {
        public SendCopernicusEcommEventCommand() { }
        
        
        [Inject]
        public CopernicusEcommEvent CopernicusEcommEvent { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }
        
        public override void Execute()
        {
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Ecomm);
            
            // Indexer assignment replaces any same-named key from the base payload instead of
            // throwing.
            payload["LifetimeGames"] = CopernicusEcommEvent.LifetimeGames;
            payload["PvP_Elo"] = CopernicusEcommEvent.PvPElo;
            payload["PvE_Elo"] = CopernicusEcommEvent.PvEElo;
            payload["SKU"] = CopernicusEcommEvent.Sku;
            payload["Type"] = CopernicusEcommEvent.Type;
            payload["DollarAmount"] = CopernicusEcommEvent.DollarAmount;
            payload["TransactionID"] = CopernicusEcommEvent.TransactionID;
            payload["TransactionResult"] = CopernicusEcommEvent.TransactionResult;
            // The WherePurchased column is filled from WherePurchasedFrom; the key and field names
            // differ.
            payload["WherePurchased"] = CopernicusEcommEvent.WherePurchasedFrom;
            payload["LastNodePlayed"] = CopernicusEcommEvent.LastNodePlayed;
            
            CopernicusClient.SendMetric(CopernicusTables.Ecomm, payload);
        }
    }
}
