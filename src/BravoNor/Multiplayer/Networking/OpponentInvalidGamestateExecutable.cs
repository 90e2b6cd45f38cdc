using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server found the opponent's game state broken.
    /// </summary>
    public class OpponentInvalidGamestateExecutable : JsonExecutable
    {
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            GameStateUpdateHandler.HandleOpponentGameStateInvalid();
        }
    }
}
