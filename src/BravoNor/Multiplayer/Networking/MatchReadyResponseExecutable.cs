using System;
using System.Collections.Generic;
using BravoNor.Engine.Dtos;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server has found an opponent: the match's game id ("g", kept as the ticket), the
    /// opponent's id ("o") and selection data ("sd", as the selection data serializer writes it)
    /// are kept, the match is reported made, and the client tells the server it is here.
    /// </summary>
    public class MatchReadyResponseExecutable : JsonExecutable
    {
        public const string GAME_ID_KEY = "g";
        public const string OPPONENT_ID_KEY = "o";
        public const string OPPONENT_SELECTION_KEY = "sd";

        [Inject]
        public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }
        [Inject]
        public IMatchmakingClient MatchmakingClient { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }
        [Inject]
        public ISerializationPlatform SerializationPlatform { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            var provider = new JsonValueProvider(Data);
            PvpModel.IsCurrentlyMatchmaking = false;
            PvpModel.MatchmakingTicket = provider.GetValue<string>(GAME_ID_KEY);
            PvpModel.OpponentPlayerId = provider.GetValue<string>(OPPONENT_ID_KEY);
            var selection = provider.GetValue<string>(OPPONENT_SELECTION_KEY);
            if (!string.IsNullOrEmpty(selection))
            {
                PvpModel.OpponentSelectionData = SerializationPlatform.Deserialize(
                    Convert.FromBase64String(selection), new PlayerSelectionData());
            }
            StateUpdateHandler.HandleMatchMade();
            MatchmakingClient.SendImHereRequest(PvpModel.MatchmakingTicket);
        }
    }
}
