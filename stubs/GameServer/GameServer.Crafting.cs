// Stands in for the game's crafting server: the player's extra copies of cards, those beyond the
// four a deck may hold, sold for sparks at each card's sell price in the shipped card data
// (DataAssets/Cards/cards.json), as the client's crafting prices them.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        private const int DECK_LIMIT = 4;

        /// <summary>
        /// Each card the request names ("cards", copies by card id) loses that many copies and the
        /// player gains its "craftingSell" for each. A card the player does not hold that many
        /// copies of beyond the deck limit, or one that ignores the limit, sells nothing at all.
        /// </summary>
        private Reply SellExtraCards(string player, JsonObject request)
        {
            JsonObject cards = ReadNode(ShippedData("Cards", "cards.json"));
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                JsonObject held = record.Inventory["Cards"] as JsonObject ?? new JsonObject();
                int sparks = 0;
                var sold = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> card in request["cards"] as JsonObject ?? new JsonObject())
                {
                    int copies = Number(request["cards"], card.Key);
                    JsonNode data = cards[card.Key];
                    if (data == null || copies <= 0 || data["ignoreDeckLimit"]?.GetValue<bool>() == true || Number(held, card.Key) - copies < DECK_LIMIT)
                    {
                        return Error(INVALID_PARAMETER, "the player holds " + Number(held, card.Key) + " copies of card " + card.Key);
                    }
                    sparks += Number(data, "craftingSell") * copies;
                    sold[card.Key] = -copies;
                }
                AddDelta(record.Inventory, new JsonObject { ["Cards"] = sold, ["Sparks"] = sparks });
                return Ok(new Dictionary<string, object> { { "sparksGained", sparks }, { "sparksSpent", 0 } });
            }
        }
    }
}
