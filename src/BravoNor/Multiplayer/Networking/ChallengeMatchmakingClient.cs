/*
 * Sends a challenge to another player. The body is the current player's selection data, built into
 * a dictionary with the opponent id added under the key "o", then serialized to JSON. It is posted
 * once, with no retries, to the CreateChallenge URL. Failures go to the state update handler's
 * challenge error method.
 */
using BravoNor.Engine;
using BravoNor.Engine.Dtos;
using BravoNor.Multiplayer.Config;
using BravoNor.Core.Serialization;

namespace BravoNor.Multiplayer.Networking
{
    public class ChallengeMatchmakingClient : IChallengeMatchmakingClient {

        [Inject]
        public ChannelLogger Logger { private get; set; }

        [Inject]
        public MultiplayerUrlFactory MultiplayerConfig { private get; set; }

        [Inject]
        public PvpModel PvpModel { private get; set; }

        [Inject]
        public JsonWrapper JsonWraps { private get; set; }

        [Inject]
        public PvpDataPoster Poster { private get; set;}

        [Inject]
        public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }

        [Inject]
        public SelectionDataDictionaryBuilder SelectionDataBuilder { private get; set; }

        public void CreateChallengeAsync(string otherPlayerId)
        {
            var body = BuildRequestBody(otherPlayerId);

            var url = MultiplayerConfig.GetUrl(MpCompleteUrl.CreateChallenge);

            // Nothing is returned to the caller, so this request cannot be cancelled from here.
            MakeUncancellableRequest(url, body, StateUpdateHandler.HandleCreateChallengeError);
        }

        /// <summary>
        /// The handler is passed straight to the poster, which calls it on failure.
        /// </summary>
        private void MakeUncancellableRequest(string url, string body, System.Action<ServerErrorResponseDto> handleCreateMatchError)
        {
            Poster.PostWithoutRetries(url, body, handleCreateMatchError);
        }

        private string BuildRequestBody(string otherPlayerId)
        {
            var body = SelectionDataBuilder.Build(PvpModel.PlayerSelectionData);

            body.Add("o", otherPlayerId);

            // Both values are logged at debug level on the PVP channel before serializing.
            Logger.LogDebug("PVP", "Using PlayerSelectionData: " + PvpModel.PlayerSelectionData);
            Logger.LogDebug("PVP", "Using OtherPlayerId: " + otherPlayerId);

            return JsonWraps.Serialize(body);
        }
    }

}
