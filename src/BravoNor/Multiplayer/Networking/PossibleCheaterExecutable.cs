using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server refused the client's play as one the rules do not allow.
    /// </summary>
    public class PossibleCheaterExecutable : JsonExecutable
    {
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            GameStateUpdateHandler.HandleFailure(ServiceFailure.InvalidPlay);
        }
    }
}
