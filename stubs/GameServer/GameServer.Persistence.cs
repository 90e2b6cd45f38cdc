// The game's persistence server, stood in for: each player's inventory, decks and purchase
// history kept in memory. The client posts what changed since its last sync (a delta) and is
// answered with the whole of what the server now holds. A sign-in conflict's personas are looked
// up by the cards their players own and when they were last seen.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        // Positions in the client's ServerErrorResponseDto.ErrorCodes and PurchaseFulfillmentServiceResults.
        private const int ERROR_VERIFYING_PURCHASE = 1;
        private const int ERROR_INSUFFICIENT_FUNDS = 2;
        private const int INVALID_PARAMETER = 5;
        private const int PURCHASE_SUCCESS = 5;

        private readonly Dictionary<string, PlayerRecord> Players = new Dictionary<string, PlayerRecord>();

        private class PlayerRecord
        {
            public JsonObject Inventory = new JsonObject();
            public JsonObject User = new JsonObject { ["TagCounters"] = new JsonObject(), ["NamedDates"] = new JsonObject() };
            public JsonArray Decks = new JsonArray();
            public JsonObject PurchaseHistory = new JsonObject
            {
                ["ProductPurchaseCounts"] = new JsonObject(),
                ["Products"] = new JsonObject()
            };
            public readonly List<JsonObject> ActiveQuests = new List<JsonObject>();
            public readonly HashSet<string> CompletedQuests = new HashSet<string>();
            public readonly List<string> Messages = new List<string>();
            public JsonObject Pvp = new JsonObject { ["stars"] = 0, ["streakBonus"] = 0, ["rank"] = 1 };
            public long LastSeen; // when the player last reached the server (Unix seconds)
        }

        private PlayerRecord Record(string player)
        {
            PlayerRecord record;
            if (!Players.TryGetValue(player, out record))
            {
                record = new PlayerRecord();
                Players[player] = record;
            }
            record.LastSeen = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            return record;
        }

        /// <summary>
        /// Numbers in the delta are added to the held ones, objects are merged the same way, lists
        /// are appended to and anything else replaces what was held.
        /// </summary>
        private static void AddDelta(JsonObject held, JsonObject delta)
        {
            foreach (KeyValuePair<string, JsonNode> change in delta)
            {
                JsonNode current = held[change.Key];
                if (change.Value is JsonObject && current is JsonObject)
                {
                    AddDelta((JsonObject)current, (JsonObject)change.Value);
                }
                else if (change.Value is JsonArray && current is JsonArray)
                {
                    foreach (JsonNode item in (JsonArray)change.Value)
                    {
                        ((JsonArray)current).Add(item == null ? null : item.DeepClone());
                    }
                }
                else if (change.Value is JsonValue && current is JsonValue && IsNumber(change.Value) && IsNumber(current))
                {
                    held[change.Key] = ToLong(current) + ToLong(change.Value);
                }
                else
                {
                    held[change.Key] = change.Value == null ? null : change.Value.DeepClone();
                }
            }
        }

        private static bool IsNumber(JsonNode node)
        {
            return node.GetValueKind() == System.Text.Json.JsonValueKind.Number;
        }

        private static long ToLong(JsonNode node)
        {
            return (long)double.Parse(node.ToJsonString(), System.Globalization.CultureInfo.InvariantCulture);
        }

        private object SyncInventory(string player, JsonObject delta)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                AddDelta(record.Inventory, delta);
                return record.Inventory.DeepClone();
            }
        }

        private object ClearUnviewedPacks(string player)
        {
            lock (Lock)
            {
                Record(player).Inventory.Remove("UnopenedBoosterPacks");
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Each deck in the delta replaces the held deck of its id, or is added; a deck that names
        /// no hero stands for a deleted one.
        /// </summary>
        private object SyncDecks(string player, JsonObject delta)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                JsonArray changes = delta["Decks"] as JsonArray ?? new JsonArray();
                foreach (JsonNode change in changes)
                {
                    string id = Text(change, "Id");
                    for (int i = record.Decks.Count - 1; i >= 0; i--)
                    {
                        if (Text(record.Decks[i], "Id") == id)
                        {
                            record.Decks.RemoveAt(i);
                        }
                    }
                    if (!string.IsNullOrEmpty(Text(change, "HeroId")))
                    {
                        record.Decks.Add(change.DeepClone());
                    }
                }
                return new JsonObject { ["Decks"] = record.Decks.DeepClone() };
            }
        }

        private static string Text(JsonNode node, string key)
        {
            JsonNode value = node == null ? null : node[key];
            return value is JsonValue ? value.ToString() : null;
        }

        private static int Number(JsonNode node, string key)
        {
            JsonNode value = node == null ? null : node[key];
            return value is JsonValue && IsNumber(value) ? (int)ToLong(value) : 0;
        }

        /// <summary>
        /// A purchase paid in gems: the cost the client expects is taken from the gems the player
        /// earned, then from those bought; the cards it names are added, so are the packs the sku's
        /// fulfilment names, and the purchase is counted in the player's purchase history. Without
        /// enough gems nothing changes.
        /// </summary>
        private Reply CommitGemsPurchase(string player, JsonObject request)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                string sku = Text(request, "Sku");
                int cost = Number(request, "ExpectedCost");
                if (string.IsNullOrEmpty(sku) || cost < 0)
                {
                    return Error(INVALID_PARAMETER, "no sku or a negative cost");
                }
                int earned = Number(record.Inventory, "GemsEarned");
                int bought = Number(record.Inventory, "GemsPurchased");
                if (earned + bought < cost)
                {
                    return Error(ERROR_INSUFFICIENT_FUNDS, "the player holds " + (earned + bought) + " gems of " + cost);
                }
                int fromEarned = Math.Min(earned, cost);
                record.Inventory["GemsEarned"] = earned - fromEarned;
                record.Inventory["GemsPurchased"] = bought - (cost - fromEarned);
                if (request["Cards"] is JsonObject)
                {
                    AddDelta(record.Inventory, new JsonObject { ["Cards"] = request["Cards"].DeepClone() });
                }
                GrantPacks(record, sku);

                var counts = (JsonObject)record.PurchaseHistory["ProductPurchaseCounts"];
                counts[sku] = Number(counts, sku) + 1;
                var products = (JsonObject)record.PurchaseHistory["Products"];
                var product = products[sku] as JsonObject;
                if (product == null)
                {
                    product = new JsonObject { ["Qty"] = 0, ["Currency"] = new JsonObject() };
                    products[sku] = product;
                }
                product["Qty"] = Number(product, "Qty") + 1;
                product["Last"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                var currency = (JsonObject)product["Currency"];
                currency["gems"] = Number(currency, "gems") + cost;

                return Ok(new JsonObject
                {
                    ["SuccessCode"] = PURCHASE_SUCCESS,
                    ["PurchaseHistorySummary"] = record.PurchaseHistory.DeepClone()
                });
            }
        }
        /// <summary>
        /// A hero raised from the level the player holds it at ("currentLevel") to "newLevel"; the
        /// cost the client expects ("expectedCost", by currency name) is taken from the player's
        /// currencies. A level the player does not hold, or too little of a currency, changes nothing.
        /// </summary>
        private Reply PurchaseHeroLevel(string player, JsonObject request)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                string hero = Text(request, "hero");
                var heroes = record.Inventory["Heroes"] as JsonObject;
                if (heroes == null)
                {
                    heroes = new JsonObject();
                    record.Inventory["Heroes"] = heroes;
                }
                if (string.IsNullOrEmpty(hero) || Number(heroes, hero) != Number(request, "currentLevel") || Number(request, "newLevel") <= Number(request, "currentLevel"))
                {
                    return Error(INVALID_PARAMETER, "the player does not hold " + hero + " at level " + Number(request, "currentLevel"));
                }
                var costs = request["expectedCost"] as JsonObject ?? new JsonObject();
                var currencies = record.Inventory["Currencies"] as JsonObject;
                if (currencies == null)
                {
                    currencies = new JsonObject();
                    }
                foreach (KeyValuePair<string, JsonNode> cost in costs)
                {
                    if (Number(currencies, cost.Key) < Number(costs, cost.Key))
                    {
                        return Error(ERROR_INSUFFICIENT_FUNDS, "the player holds " + Number(currencies, cost.Key) + " " + cost.Key);
                    }
                }
                foreach (KeyValuePair<string, JsonNode> cost in costs)
                {
                    currencies[cost.Key] = Number(currencies, cost.Key) - Number(costs, cost.Key);
                }
                heroes[hero] = Number(request, "newLevel");
                return Ok(new Dictionary<string, object>());
            }
        }
        /// <summary>
        /// The user's tag counters in the delta are added to the held ones; its named dates replace
        /// the held dates of the same names.
        /// </summary>
        private object SyncUser(string player, JsonObject delta)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                if (delta["TagCounters"] is JsonObject)
                {
                    AddDelta((JsonObject)record.User["TagCounters"], (JsonObject)delta["TagCounters"]);
                }
                foreach (KeyValuePair<string, JsonNode> dates in delta["NamedDates"] as JsonObject ?? new JsonObject())
                {
                    var held = record.User["NamedDates"][dates.Key] as JsonObject;
                    if (held == null)
                    {
                        held = new JsonObject();
                        record.User["NamedDates"][dates.Key] = held;
                    }
                    foreach (KeyValuePair<string, JsonNode> date in dates.Value as JsonObject ?? new JsonObject())
                    {
                        held[date.Key] = date.Value == null ? null : date.Value.DeepClone();
                    }
                }
                return record.User.DeepClone();
            }
        }

        /// <summary>
        /// What each named persona's player holds, so that the client can offer the accounts of a
        /// sign-in conflict to choose from: the cards owned and when the player was last seen. A
        /// persona the server never saw is left out.
        /// </summary>
        private object PersonaLookup(JsonObject request)
        {
            var found = new List<object>();
            lock (Lock)
            {
                foreach (JsonNode id in request["personaIds"] as JsonArray ?? new JsonArray())
                {
                    PlayerRecord record;
                    if (id == null || !Players.TryGetValue(id.ToString(), out record)) continue;
                    long cards = 0;
                    foreach (KeyValuePair<string, JsonNode> card in record.Inventory["Cards"] as JsonObject ?? new JsonObject())
                    {
                        cards += ToLong(card.Value);
                    }
                    found.Add(new Dictionary<string, object> { { "PersonaId", id.ToString() }, { "NumCardsOwned", cards }, { "LastPlayedDate", record.LastSeen } });
                }
            }
            return found;
        }

        private object PlayerInfo(string player)
        {
            lock (Lock)
            {
                return new JsonObject { ["PurchaseHistorySummary"] = Record(player).PurchaseHistory.DeepClone() };
            }
        }
    }
}
