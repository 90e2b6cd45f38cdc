using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server has taken the client's own play; the game's state is brought up to date.
    /// </summary>
    public class PvpPlayResponseExecutable : JsonExecutable
    {
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            GameStateUpdateHandler.HandleGameStateUpdated();
        }
    }
}
