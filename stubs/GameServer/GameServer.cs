// Stands in for the game's servers, which are not part of this project: a plain HTTP server on
// 127.0.0.1 at a free port that answers the client's calls in the shape the client reads them:
// matchmaking, friend challenges and the match's messages (a JSON object whose "ty" names the reply), the player's
// inventory and decks (kept in memory as the client posts them), purchases, quests and PvP data.
// Players are told apart by the persona header the client sends with each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public partial class GameServer : IDisposable
    {
        public const string PERSONA_HEADER = "PELBERIX-PERSONA-ID";
        private const string BATCH_HEADER_SUFFIX = "-Sync-Guid";
        private const int POLL_WAIT_MILLISECONDS = 2000;

        private readonly HttpListener Listener = new HttpListener();
        private readonly Thread ListenThread;
        private readonly object Lock = new object();
        private readonly Dictionary<string, Seeker> Seekers = new Dictionary<string, Seeker>();
        private readonly HashSet<string> AppliedBatches = new HashSet<string>();
        private Seeker Waiting;
        private int NextGameId = 1;

        public string BaseUrl { get; private set; }

        private class Seeker
        {
            public string PlayerId;
            public string SelectionData;
            public string GameId;
            public Seeker Opponent;
            public bool Joined;
            public string Challenged; // the friend a challenge names

        }

        private GameServer(string questDefinitionsFolder, int port)
        {
            QuestDefinitionsFolder = questDefinitionsFolder;
            BaseUrl = "http://127.0.0.1:" + port;
            Listener.Prefixes.Add(BaseUrl + "/");
            Listener.Start();
            ListenThread = new Thread(Listen) { IsBackground = true, Name = "GameServer" };
            ListenThread.Start();
        }

        /// <summary>
        /// questDefinitionsFolder holds the quest definition files (one JSON object with a
        /// "QuestId" each) the server hands out as quests; with none, no quest is handed out. It
        /// listens on the port asked for when that port is free, else on any free port.
        /// </summary>
        public static GameServer Start(string questDefinitionsFolder = null, int port = 0)
        {
            return new GameServer(questDefinitionsFolder, port > 0 && IsFree(port) ? port : FindFreePort());
        }

        private static bool IsFree(int port)
        {
            try
            {
                var probe = new TcpListener(IPAddress.Loopback, port);
                probe.Start();
                probe.Stop();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static int FindFreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Listen()
        {
            while (Listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = Listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Serve(context));
            }
        }

        private class Reply
        {
            public int Status = 200;
            public object Body;
        }

        private static Reply Ok(object body)
        {
            return new Reply { Body = body };
        }

        /// <summary>
        /// The client reads an error's code by the enum's position (ServerErrorResponseDto.ErrorCodes).
        /// </summary>
        private static Reply Error(int errorCode, string detail)
        {
            return new Reply
            {
                Status = 400,
                Body = new Dictionary<string, object> { { "ErrorCode", errorCode }, { "ErrorDetail", detail } }
            };
        }

        private void Serve(HttpListenerContext context)
        {
            if (ServeContent(context) || ServeLog(context)) return;
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string player = context.Request.Headers[PERSONA_HEADER];
            string path = context.Request.Url.AbsolutePath;
            // A sync batch the client sends again (its first answer lost, or a second sync begun
            // while the first was out) carries the same batch id: it is answered without being
            // applied twice.
            string batch = context.Request.Headers.AllKeys
                .Where(name => name != null && name.EndsWith(BATCH_HEADER_SUFFIX, StringComparison.OrdinalIgnoreCase))
                .Select(name => context.Request.Headers[name]).FirstOrDefault();
            if (!string.IsNullOrEmpty(batch) && !string.IsNullOrEmpty(player))
            {
                lock (Lock)
                {
                    if (!AppliedBatches.Add(player + " " + path + " " + batch))
                    {
                        body = "{}";
                    }
                }
            }
            // The ping, timed by the client to measure the connection, and the health check name no
            // player; the ad network's callback names the player in its query.
            Reply reply = path == "/persistence/v1/ping" || path == "/health"
                ? Ok(new Dictionary<string, object>())
                : path == "/reward/v1/adCompleted" ? AdCompleted(context.Request.QueryString)
                : string.IsNullOrEmpty(player) ? null : Answer(path, player, body);
            if (reply == null)
            {
                reply = new Reply { Status = 404, Body = new Dictionary<string, object>() };
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(reply.Body));
            try
            {
                context.Response.StatusCode = reply.Status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception exception) when (exception is ObjectDisposedException || exception is HttpListenerException)
            {
                // The server was stopped, or the client went away, while the answer was held.
            }
        }

        private static JsonObject ReadNode(string body)
        {
            try
            {
                return JsonNode.Parse(string.IsNullOrEmpty(body) ? "{}" : body) as JsonObject ?? new JsonObject();
            }
            catch (JsonException)
            {
                return new JsonObject();
            }
        }

        private static Dictionary<string, string> ReadObject(string body)
        {
            try
            {
                var values = new Dictionary<string, string>();
                using (var document = JsonDocument.Parse(string.IsNullOrEmpty(body) ? "{}" : body))
                {
                    foreach (var property in document.RootElement.EnumerateObject())
                    {
                        values[property.Name] = property.Value.ToString();
                    }
                }
                return values;
            }
            catch (JsonException)
            {
                return new Dictionary<string, string>();
            }
        }

        private Reply Answer(string path, string player, string body)
        {
            switch (path)
            {
                case "/matchmaking/v1/makeMatch": return Ok(MakeMatch(player, ReadObject(body)));
                case "/matchmaking/v1/matchPoll": return Ok(PollMatch(player));
                case "/matchmaking/v1/joinMatch": return Ok(JoinMatch(player, ReadObject(body)));
                case "/matchmaking/v1/createChallenge": return Ok(CreateChallenge(player, ReadObject(body)));
                case "/matchmaking/v1/cancelMatch": return Ok(CancelMatch(player));
                case "/pvp/v1/pvpSendUpdate": return Ok(SendUpdate(player, ReadObject(body)));
                case "/pvp/v1/pvpPoll": return Ok(PollMessages(player));
                case "/pvp/v1/playerPvpData": return Ok(PvpData(player));
                case "/pvp/v1/friendPvpData": return Ok(FriendsPvpData(ReadNode(body)));
                case "/persistence/v1/user/sync": return Ok(SyncUser(player, ReadNode(body)));
                case "/persistence/v2/playerInfo": return Ok(PlayerInfo(player));
                case "/persistence/v1/personaLookup": return Ok(PersonaLookup(ReadNode(body)));
                case "/persistence/v1/inventory/sync": return Ok(SyncInventory(player, ReadNode(body)));
                case "/persistence/v1/inventory/clearUnviewedPacks": return Ok(ClearUnviewedPacks(player));
                case "/persistence/v1/decks/sync": return Ok(SyncDecks(player, ReadNode(body)));
                case "/persistence/v1/inventory/purchaseHeroLevel": return PurchaseHeroLevel(player, ReadNode(body));
                case "/crafting/v1/craftSell": return SellExtraCards(player, ReadNode(body));
                case "/reward/v1/checkForRewards": return Ok(CheckForRewards(player));
                case "/persistence/v2/inventory/commitSoftPurchase": return CommitGemsPurchase(player, ReadNode(body));
                case "/persistence/v2/inventory/commitCashPurchase": return Error(ERROR_VERIFYING_PURCHASE, "no store receipt can be verified");
                case "/quests/v1/getActiveQuests": return Ok(GetActiveQuests(player, ReadNode(body)));
                case "/quests/v1/progressQuests": return Ok(ProgressQuests(player, ReadNode(body)));
            }
            if (path.StartsWith("/pvp/v1/winGame/"))
            {
                return WinGame(player, Uri.UnescapeDataString(path.Substring("/pvp/v1/winGame/".Length)));
            }
            if (path.StartsWith("/quests/v1/quest/") && path.EndsWith("/refresh"))
            {
                return RefreshQuest(player, Uri.UnescapeDataString(path.Substring("/quests/v1/quest/".Length, path.Length - "/quests/v1/quest/".Length - "/refresh".Length)));
            }
            if (path.StartsWith("/quests/v1/quest/") && path.EndsWith("/complete"))
            {
                string questId = path.Substring("/quests/v1/quest/".Length, path.Length - "/quests/v1/quest/".Length - "/complete".Length);
                return CompleteQuest(player, Uri.UnescapeDataString(questId));
            }
            return null;
        }

        /// <summary>
        /// The first player to ask waits; the next one is matched with them.
        /// </summary>
        private object MakeMatch(string player, Dictionary<string, string> request)
        {
            lock (Lock)
            {
                string selection;
                request.TryGetValue("sd", out selection);
                var seeker = new Seeker { PlayerId = player, SelectionData = selection };
                Seekers[player] = seeker;
                if (Waiting == null || Waiting.PlayerId == player)
                {
                    Waiting = seeker;
                    return Wait();
                }
                Seeker other = Waiting;
                Waiting = null;
                return Pair(seeker, other);
            }
        }

        /// <summary>
        /// A challenge names a friend ("o"): the challenger waits until that friend challenges them
        /// back (as a challenge taken up does), and the two are matched with each other.
        /// </summary>
        private object CreateChallenge(string player, Dictionary<string, string> request)
        {
            lock (Lock)
            {
                string selection, friend;
                request.TryGetValue("sd", out selection);
                request.TryGetValue("o", out friend);
                if (Waiting != null && Waiting.PlayerId == player)
                {
                    Waiting = null;
                }
                var seeker = new Seeker { PlayerId = player, SelectionData = selection, Challenged = friend };
                Seekers[player] = seeker;
                Seeker other;
                if (string.IsNullOrEmpty(friend) || !Seekers.TryGetValue(friend, out other) || other.Challenged != player || other.Opponent != null)
                {
                    return Wait();
                }
                return Pair(seeker, other);
            }
        }

        private object Pair(Seeker seeker, Seeker other)
        {
            string gameId = "game-" + NextGameId++;
            seeker.GameId = other.GameId = gameId;
            seeker.Opponent = other;
            other.Opponent = seeker;
            Monitor.PulseAll(Lock);
            return MatchReady(seeker);
        }

        /// <summary>
        /// Holds the poll a while for a match to be made, then says to wait again.
        /// </summary>
        private object PollMatch(string player)
        {
            lock (Lock)
            {
                Seeker seeker;
                if (!Seekers.TryGetValue(player, out seeker))
                {
                    return new Dictionary<string, object> { { "ty", "MatchFailed" } };
                }
                if (seeker.Opponent == null)
                {
                    Monitor.Wait(Lock, POLL_WAIT_MILLISECONDS);
                }
                return seeker.Opponent == null ? Wait() : MatchReady(seeker);
            }
        }

        private object JoinMatch(string player, Dictionary<string, string> request)
        {
            lock (Lock)
            {
                Seeker seeker;
                string gameId;
                request.TryGetValue("g", out gameId);
                if (!Seekers.TryGetValue(player, out seeker) || seeker.GameId == null || seeker.GameId != gameId)
                {
                    return new Dictionary<string, object> { { "ty", "MatchFailed" } };
                }
                seeker.Joined = true;
                return new Dictionary<string, object> { { "ty", "JoinMatch" }, { "g", gameId } };
            }
        }

        private object CancelMatch(string player)
        {
            lock (Lock)
            {
                if (Waiting != null && Waiting.PlayerId == player)
                {
                    Waiting = null;
                }
                Seekers.Remove(player);
                return new Dictionary<string, object>();
            }
        }

        private static object Wait()
        {
            return new Dictionary<string, object> { { "ty", "WaitingForMatch" }, { "eta", 1 } };
        }

        private static object MatchReady(Seeker seeker)
        {
            return new Dictionary<string, object>
            {
                { "ty", "MatchReady" },
                { "g", seeker.GameId },
                { "o", seeker.Opponent.PlayerId },
                { "sd", seeker.Opponent.SelectionData }
            };
        }

        public void Dispose()
        {
            lock (Lock)
            {
                Monitor.PulseAll(Lock);
            }
            Listener.Close();
        }
    }
}
