/*
 * Ends matchmaking when the server reports failure. The flag is cleared before the error handler
 * runs, so a later PollForMatch call sends nothing.
 */
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server could not make the match.
    /// </summary>
    public class MatchFailedExecutable : JsonExecutable
    {
        [Inject]
        public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }
        [Inject]
        public PvpModel PvpModel { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            PvpModel.IsCurrentlyMatchmaking = false;
            StateUpdateHandler.HandleMakeMatchError();
        }
    }
}
