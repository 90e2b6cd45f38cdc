/*
 * Converts the injected game currency event into a GameCurrency table payload and sends it. Every
 * value comes from the event; this command computes nothing.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusGameCurrencyEventCommand : HeroesCommand
    {
        public SendCopernicusGameCurrencyEventCommand() { }
        
        
        [Inject]
        public CopernicusGameCurrencyEvent CopernicusGameCurrencyEvent { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        public override void Execute()
        {
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.GameCurrency);
            
            // Amount, balance, source and type are sent as strings, while the grind and purchased
            // gem balances keep their own types.
            payload["Amount"] = CopernicusGameCurrencyEvent.Amount.ToString();
            payload["CurrentBalance"] = CopernicusGameCurrencyEvent.CurrentBalanceAfterEvent.ToString();
            payload["Source"] = CopernicusGameCurrencyEvent.Source.ToString();
            // SubType is copied as it is, so a null subtype is sent as null.
            payload["Subtype"] = CopernicusGameCurrencyEvent.SubType;
            payload["Type"] = CopernicusGameCurrencyEvent.Type.ToString();
            payload["GrindGemAmount"] = CopernicusGameCurrencyEvent.TotalGrindGemsBalanceAfterEvent;
            payload["PurchaseGemAmount"] = CopernicusGameCurrencyEvent.TotalPurchasedGemsBalanceAfterEvent;
            // FBID is always sent, as an empty string.
            payload["FBID"] = string.Empty;

            CopernicusClient.SendMetric(CopernicusTables.GameCurrency, payload);
        }
    }
}
