using Newtonsoft.Json;

namespace IxlaRia
{
    /// <summary>
    /// The payload of a challenge message: its type (NimbleChallengeMessage), the sender's game
    /// metadata and the challenge id, packed as JSON.
    /// </summary>
    public class ChallengeMessage
    {
        public string MessageType;
        public string GameMetadata;
        public string ChallengeID;

        public static string BuildChallengeMessage(string messageType, string gameMetadata, string challengeId)
        {
            return JsonConvert.SerializeObject(new ChallengeMessage { MessageType = messageType, GameMetadata = gameMetadata, ChallengeID = challengeId });
        }

        /// <summary>
        /// Returns null when the packed text is not a challenge message.
        /// </summary>
        public static ChallengeMessage DeserializeChallengeMessage(string packedMessage)
        {
            if (string.IsNullOrEmpty(packedMessage))
            {
                return null;
            }
            try
            {
                ChallengeMessage message = JsonConvert.DeserializeObject<ChallengeMessage>(packedMessage);
                return message != null && message.MessageType != null ? message : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
