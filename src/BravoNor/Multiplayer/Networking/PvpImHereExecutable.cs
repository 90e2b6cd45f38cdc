using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server has taken the client into the match; the match starts.
    /// </summary>
    public class PvpImHereExecutable : JsonExecutable
    {
        [Inject]
        public MatchmakingStateUpdateHandler StateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            StateUpdateHandler.HandleImHereStart();
        }
    }
}
