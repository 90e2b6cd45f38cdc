// Stands in for the game's ad-reward server: the ad network's server-to-server callback on a
// completed video grants the player a reward drawn by weight from the shipped ad reward table (the
// one the client's ad screen shows the range of), adds it to the player's inventory, and keeps it
// for the client's next reward check, which is answered with it once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public partial class GameServer
    {
        private const string DEFAULT_REWARD_TABLE = "default_reward_table";

        private readonly Dictionary<string, List<object>> PendingAdRewards = new Dictionary<string, List<object>>();
        private readonly Random RewardRoll = new Random();

        // The shipped data's ad reward tables, in the Ads folder beside the quests.
        private JsonObject RewardTables()
        {
            string file = QuestDefinitionsFolder == null ? null : Path.Combine(QuestDefinitionsFolder, "..", "..", "Ads", "ad_reward_config.json");
            return file != null && File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject : null;
        }

        private Reply AdCompleted(System.Collections.Specialized.NameValueCollection query)
        {
            string player = query["userId"];
            JsonObject tables = RewardTables();
            JsonArray table = tables == null ? null : (tables[query["rewardName"] ?? ""] ?? tables[DEFAULT_REWARD_TABLE]) as JsonArray;
            if (string.IsNullOrEmpty(player) || table == null || table.Count == 0)
            {
                return Error(INVALID_PARAMETER, "no player or no reward table");
            }
            lock (Lock)
            {
                int roll = RewardRoll.Next(table.Sum(entry => Number(entry, "weight")));
                JsonNode drawn = table.First(entry => (roll -= Number(entry, "weight")) < 0)["reward"];
                int gems = Number(drawn, "gems");
                int sparks = Number(drawn, "sparks");
                PlayerRecord record = Record(player);
                AddDelta(record.Inventory, new JsonObject { ["GemsEarned"] = gems, ["Sparks"] = sparks });
                List<object> pending;
                if (!PendingAdRewards.TryGetValue(player, out pending))
                {
                    PendingAdRewards[player] = pending = new List<object>();
                }
                pending.Add(new Dictionary<string, object> { { "rewardType", "EA_SQUARED" }, { "gemsAwarded", gems }, { "sparksAwarded", sparks } });
            }
            return Ok(new Dictionary<string, object>());
        }

        private object CheckForRewards(string player)
        {
            lock (Lock)
            {
                List<object> pending;
                PendingAdRewards.TryGetValue(player, out pending);
                PendingAdRewards.Remove(player);
                return new Dictionary<string, object> { { "rewards", pending ?? new List<object>() } };
            }
        }
    }
}
