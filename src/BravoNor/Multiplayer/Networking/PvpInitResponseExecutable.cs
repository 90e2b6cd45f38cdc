using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The server has set the match's game up; the game is reported initialized.
    /// </summary>
    public class PvpInitResponseExecutable : JsonExecutable
    {
        [Inject]
        public GameStateUpdateHandler GameStateUpdateHandler { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            GameStateUpdateHandler.HandleGameInitialized();
        }
    }
}
