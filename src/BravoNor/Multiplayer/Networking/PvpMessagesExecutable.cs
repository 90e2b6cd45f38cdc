using System.Collections.Generic;

namespace BravoNor.Multiplayer.Networking
{
    /// <summary>
    /// The opponent's plays since the last poll ("m", each as PvpPlayExecutable reads one), carried
    /// out in the order they were made.
    /// </summary>
    public class PvpMessagesExecutable : JsonExecutable
    {
        public const string MESSAGES_KEY = "m";

        [Inject]
        public PvpPlayExecutable PlayExecutable { private get; set; }

        public Dictionary<string, object> Data { get; set; }

        public void Execute()
        {
            var messages = new JsonValueProvider(Data).GetValue<List<object>>(MESSAGES_KEY);
            if (messages == null)
            {
                return;
            }
            foreach (object message in messages)
            {
                PlayExecutable.Apply((string)message);
            }
        }
    }
}
