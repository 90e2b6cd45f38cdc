/*
 * Turns the injected crafting event into a Crafting table payload and sends it. The column names
 * are public constants.
 */
using System.Collections;
using BravoNor.Application;
using BravoNor.Common;
using strange.extensions.command.impl;

namespace BravoNor.CopernicusEvents
{
    public class SendCopernicusCraftingEventCommand : HeroesCommand
    {
        public SendCopernicusCraftingEventCommand() { }
        
        
        [Inject]
        public CraftingEvent CraftingEvent { private get; set; }
        
        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }
        
        [Inject]
        public ICopernicusBasePayloadBuilder CopernicusBasePayloadBuilder { private get; set; }

        /// <summary>
        /// Keys the Crafting payload uses; changing a constant changes the key that is sent.
        /// </summary>
        public const string SOURCE_COLUMN_NAME = "Source";
        public const string TYPE_COLUMN_NAME = "Type";
        public const string CARD_AMOUNT_COLUMN_NAME = "CardAmount";
        public const string SPARK_AMOUNT_COLUMN_NAME = "SparkAmount";
        public const string CURRENT_SPARK_BALANCE_COLUMN_NAME = "CurrentSparkBalance";
        
        public override void Execute()
        {
            // Keys are added with Hashtable.Add, so a key already present in the base payload
            // would throw ArgumentException.
            Hashtable payload = CopernicusBasePayloadBuilder.BuildBasePayloadForTable(CopernicusTables.Crafting);
            // Source is sent as its string name, while Type and the deltas go out as their own
            // values.
            payload.Add(SOURCE_COLUMN_NAME, CraftingEvent.Source.ToString());
            payload.Add(TYPE_COLUMN_NAME, CraftingEvent.Type);
            payload.Add(CARD_AMOUNT_COLUMN_NAME, CraftingEvent.CardDelta);
            payload.Add(SPARK_AMOUNT_COLUMN_NAME, CraftingEvent.SparkDelta);
            payload.Add(CURRENT_SPARK_BALANCE_COLUMN_NAME, CraftingEvent.SparkBalanceAfterEvent);
            
            CopernicusClient.SendMetric(CopernicusTables.Crafting, payload);
        }
    }
}
