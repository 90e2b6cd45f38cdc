// The game's quest and PvP servers, stood in for: quests handed out from the quest definitions
// the server is given and turned in by id; a match's plays passed from one matched player to the
// other; each player's PvP standing, a star more for each ranked win reported.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class GameServer
    {
        private const int HOURS_TO_NEXT_QUEST = 3;

        private readonly string QuestDefinitionsFolder;

        private IEnumerable<JsonObject> QuestDefinitions()
        {
            if (string.IsNullOrEmpty(QuestDefinitionsFolder) || !Directory.Exists(QuestDefinitionsFolder))
            {
                return new JsonObject[0];
            }
            return Directory.GetFiles(QuestDefinitionsFolder, "*.json")
                .OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => ReadNode(File.ReadAllText(file)))
                .Where(definition => !string.IsNullOrEmpty(Text(definition, "QuestId")));
        }

        private IEnumerable<string> QuestIds()
        {
            return QuestDefinitions().Select(definition => Text(definition, "QuestId"));
        }

        /// <summary>
        /// Tops the player's active quests up to the number asked for ("maxQuests") from the quests
        /// not yet handed to them, and answers with all that are active.
        /// </summary>
        private object GetActiveQuests(string player, JsonObject request)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                int wanted = Number(request, "maxQuests");
                foreach (string questId in QuestIds())
                {
                    if (record.ActiveQuests.Count >= wanted)
                    {
                        break;
                    }
                    if (record.CompletedQuests.Contains(questId) || record.ActiveQuests.Any(quest => Text(quest, "Id") == questId))
                    {
                        continue;
                    }
                    record.ActiveQuests.Add(NewQuest(questId));
                }
                return AwardedQuests(record);
            }
        }

        /// <summary>
        /// A quest handed out carries the reward its definition names ("Rewards": gems, sparks, a
        /// card id), the one turning it in grants.
        /// </summary>
        private JsonObject NewQuest(string questId)
        {
            JsonObject definition = QuestDefinitions().FirstOrDefault(quest => Text(quest, "QuestId") == questId);
            return new JsonObject
            {
                ["Id"] = questId,
                ["ClaimToken"] = Guid.NewGuid().ToString("N"),
                ["Rewards"] = definition?["Rewards"] is JsonObject rewards ? rewards.DeepClone() : new JsonObject(),
                ["Progress"] = new JsonArray(0)
            };
        }

        private static JsonObject AwardedQuests(PlayerRecord record)
        {
            return new JsonObject
            {
                ["Quests"] = new JsonArray(record.ActiveQuests.Select(quest => quest.DeepClone()).ToArray()),
                ["NextAvailable"] = DateTimeOffset.UtcNow.AddHours(HOURS_TO_NEXT_QUEST).ToUnixTimeMilliseconds(),
                ["Chains"] = new JsonObject()
            };
        }

        /// <summary>
        /// The progress the client made since its last report ("QuestProgress": a quest id and its
        /// progress values each) is added, value by value, to the quests the player holds.
        /// </summary>
        private object ProgressQuests(string player, JsonObject request)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                foreach (JsonNode made in request["QuestProgress"] as JsonArray ?? new JsonArray())
                {
                    JsonObject quest = record.ActiveQuests.FirstOrDefault(active => Text(active, "Id") == Text(made, "QuestId"));
                    var progress = quest == null ? null : quest["Progress"] as JsonArray;
                    var values = made["Progress"] as JsonArray ?? new JsonArray();
                    for (int i = 0; progress != null && i < values.Count; i++)
                    {
                        long value = ToLong(values[i]) + (i < progress.Count ? ToLong(progress[i]) : 0);
                        if (i < progress.Count) progress[i] = value;
                        else progress.Add(value);
                    }
                }
                return AwardedQuests(record);
            }
        }

        /// <summary>
        /// A quest the player holds is given up for the next one not yet handed to them.
        /// </summary>
        private Reply RefreshQuest(string player, string questId)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                int held = record.ActiveQuests.FindIndex(active => Text(active, "Id") == questId);
                string next = QuestIds().FirstOrDefault(id => !record.CompletedQuests.Contains(id) && !record.ActiveQuests.Any(quest => Text(quest, "Id") == id));
                if (held < 0 || next == null)
                {
                    return Error(INVALID_PARAMETER, "no quest " + questId + " to give up, or none to take its place");
                }
                record.ActiveQuests[held] = NewQuest(next);
                return Ok(AwardedQuests(record));
            }
        }

        /// <summary>
        /// Only a quest the player holds can be turned in, and only once; its reward goes into the
        /// player's inventory (gems as earned gems, sparks, a card).
        /// </summary>
        private Reply CompleteQuest(string player, string questId)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                JsonObject quest = record.ActiveQuests.FirstOrDefault(active => Text(active, "Id") == questId);
                if (quest == null)
                {
                    return Error(INVALID_PARAMETER, "the player holds no quest " + questId);
                }
                record.ActiveQuests.Remove(quest);
                record.CompletedQuests.Add(questId);
                JsonNode reward = quest["Rewards"];
                var grant = new JsonObject { ["GemsEarned"] = Number(reward, "gems"), ["Sparks"] = Number(reward, "sparks") };
                if (Number(reward, "cardId") > 0)
                {
                    grant["Cards"] = new JsonObject { [Number(reward, "cardId").ToString()] = 1 };
                }
                AddDelta(record.Inventory, grant);
                return Ok(new Dictionary<string, object>());
            }
        }

        /// <summary>
        /// A play ("p") sent in a match is kept for the opponent's next poll.
        /// </summary>
        private object SendUpdate(string player, Dictionary<string, string> request)
        {
            lock (Lock)
            {
                Seeker seeker;
                string play;
                if (!Seekers.TryGetValue(player, out seeker) || seeker.Opponent == null || !request.TryGetValue("p", out play))
                {
                    return new Dictionary<string, object> { { "ty", "MatchFailed" } };
                }
                Record(seeker.Opponent.PlayerId).Messages.Add(play);
                Monitor.PulseAll(Lock);
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// Holds the poll a while for the opponent's plays, then answers with those sent since the
        /// last poll (none if none came).
        /// </summary>
        private object PollMessages(string player)
        {
            lock (Lock)
            {
                PlayerRecord record = Record(player);
                if (record.Messages.Count == 0)
                {
                    Monitor.Wait(Lock, POLL_WAIT_MILLISECONDS);
                }
                var messages = new List<string>(record.Messages);
                record.Messages.Clear();
                return new Dictionary<string, object> { { "ty", "PvpMessages" }, { "m", messages } };
            }
        }

        /// <summary>
        /// The player's own PvP standing, as the server keeps it (a new player's is the first rank).
        /// </summary>
        private object PvpData(string player)
        {
            lock (Lock)
            {
                return Record(player).Pvp.DeepClone();
            }
        }

        /// <summary>
        /// A win reported by a player of the match its ticket names adds a star to the player's kept
        /// standing, answered as the game's end data; a ticket of no match of theirs is refused.
        /// </summary>
        private Reply WinGame(string player, string gameId)
        {
            lock (Lock)
            {
                Seeker seeker;
                if (!Seekers.TryGetValue(player, out seeker) || seeker.Opponent == null || seeker.GameId != gameId)
                {
                    return Error(INVALID_PARAMETER, "the player is in no match " + gameId);
                }
                JsonObject standing = Record(player).Pvp;
                standing["stars"] = Number(standing, "stars") + 1;
                return Ok(new JsonObject { ["pvpData"] = standing.DeepClone() });
            }
        }

        /// <summary>
        /// The kept rank of each persona asked for ("PersonaIds"); a persona the server never saw is
        /// left out.
        /// </summary>
        private object FriendsPvpData(JsonObject request)
        {
            var ranks = new List<Dictionary<string, object>>();
            lock (Lock)
            {
                foreach (JsonNode personaId in request["PersonaIds"] as JsonArray ?? new JsonArray())
                {
                    PlayerRecord record;
                    if (personaId != null && Players.TryGetValue(personaId.ToString(), out record))
                    {
                        ranks.Add(new Dictionary<string, object> { { "Rank", Number(record.Pvp, "rank") }, { "PersonaId", personaId.ToString() } });
                    }
                }
            }
            return ranks;
        }
    }
}
