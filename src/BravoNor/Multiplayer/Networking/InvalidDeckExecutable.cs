/*
 * Handles an invalid-deck response. It first clears the fail counter's retry flag, so another
 * invalid deck before Reset becomes a match failure. It then resyncs inventory and user data,
 * which resumes matchmaking on success.
 */
using BravoNor.Engine.Utilities;
using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    public class InvalidDeckExecutable : JsonExecutable, IExecutable
    {
        public Dictionary<string, object> Data { get; set; }

        [Inject]
        public DeckValidationFailCounter FailCounter { private get; set; }

        [Inject]
        public DeckValidationServerSyncResponseHolder DeckValidationServerSyncResponseHolder { private get; set; }

        public void Execute()
        {
            FailCounter.Increment();

            DeckValidationServerSyncResponseHolder.SyncPlayerData();
        }
    }
}
