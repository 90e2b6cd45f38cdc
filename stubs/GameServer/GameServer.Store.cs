// Stands in for the game's store fulfilment: what a sku bought for gems grants is its fulfilment in
// the shipped store catalog (DataAssets/Store/Catalog.json). A pack is rolled from the shipped pack
// data (DataAssets/Store/PackData.json) by the project's own PackFactory against what the player
// holds, under the card rules of the shipped card data; its cards go into the player's inventory and
// the pack itself waits there unopened.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using BravoNor.Engine.Data;
using ValidationAndParsing;

namespace GameServer
{
    public partial class GameServer
    {
        // A file of the shipped data, in the folder the quests are in.
        private string ShippedData(string folder, string file)
        {
            string path = QuestDefinitionsFolder == null ? null : Path.Combine(QuestDefinitionsFolder, "..", "..", folder, file);
            return path != null && File.Exists(path) ? File.ReadAllText(path) : null;
        }

        private JsonArray Fulfillment(string sku)
        {
            var catalog = ReadNode(ShippedData("Store", "Catalog.json"));
            return (catalog["products"] as JsonArray ?? new JsonArray())
                .SelectMany(product => product["skus"] as JsonArray ?? new JsonArray())
                .Where(entry => Text(entry, "id") == sku)
                .Select(entry => entry["fulfillment"] as JsonArray).FirstOrDefault() ?? new JsonArray();
        }

        /// <summary>
        /// Each pack the sku's fulfilment names, as many as its quantity, is rolled and put into
        /// the player's inventory.
        /// </summary>
        private void GrantPacks(PlayerRecord record, string sku)
        {
            var packIds = Fulfillment(sku).Where(item => Text(item, "type") == "pack")
                .SelectMany(item => Enumerable.Repeat(Text(item, "packId"), Number(item, "quantity"))).ToList();
            if (packIds.Count == 0) return;
            var packs = new PackDefinitionCatalog(ShippedData("Store", "PackData.json"));
            var rules = new CardRules(ReadNode(ShippedData("Cards", "cards.json")));
            var held = new PlayerInventory();
            foreach (KeyValuePair<string, JsonNode> card in record.Inventory["Cards"] as JsonObject ?? new JsonObject()) held.Cards[int.Parse(card.Key)] = (int)ToLong(card.Value);
            foreach (KeyValuePair<string, JsonNode> hero in record.Inventory["Heroes"] as JsonObject ?? new JsonObject()) held.Heroes[hero.Key] = (int)ToLong(hero.Value);
            foreach (string packId in packIds)
            {
                UnopenedBoosterPack pack = new PackFactory().BuildPack(rules, RewardRoll, packs.Lookup(packId), held);
                var contents = new JsonArray();
                var granted = new JsonObject { ["Cards"] = new JsonObject(), ["Heroes"] = new JsonObject() };
                foreach (BoosterPackContents content in pack.Contents)
                {
                    contents.Add(new JsonObject { ["IsHero"] = content.IsHero, ["Id"] = content.Id, ["Type"] = content.Type.ToString(), ["Quantity"] = content.Quantity });
                    AddDelta((JsonObject)granted[content.IsHero ? "Heroes" : "Cards"], new JsonObject { [content.Id] = content.Quantity });
                }
                granted["UnopenedBoosterPacks"] = new JsonArray(new JsonObject { ["PackTypeId"] = pack.PackTypeId, ["Contents"] = contents });
                AddDelta(record.Inventory, granted);
            }
        }

        // The client's card rules for a pack's roll: a Silver card is held at most four times (a
        // power once), any other card without limit.
        private class CardRules : ICardDataProvider
        {
            private readonly JsonObject Cards;

            public CardRules(JsonObject cards) { Cards = cards; }

            public int GetMaxForCard(string cardId) { return !IsPveAwardable(cardId) ? int.MaxValue : Cards[cardId]?["isPower"]?.GetValue<bool>() == true ? 1 : DECK_LIMIT; }

            public bool IsPveAwardable(string cardId) { return Text(Cards[cardId], "set") == "Silver"; }
        }
    }
}
