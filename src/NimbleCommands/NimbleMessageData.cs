using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// Message for nimble about a custom message type
    /// </summary>
    public class NimbleMessageData
    {
        protected string RecipientPersonaID;
        protected string MessageToSend;
        protected string MessageType;

        public NimbleMessageData(string personaID, string message, string messageType)
        {
            RecipientPersonaID = personaID;
            MessageToSend = message;
            MessageType = messageType;
        }

        public string GetMessageDataSerialized()
        {
            return MessageToSend;
        }

        public string GetRecipientPersonaId()
        {
            return RecipientPersonaID;
        }

        public string GetMessageType()
        {
            return MessageType;
        }
    }

    /// <summary>
    /// Message for nimble about a custom message type
    /// </summary>
    public class NimbleMessageSystemData : NimbleMessageData
    {
        /// <summary>
        /// Fixes the type to "system", which the system send command relies on.
        /// </summary>
        public NimbleMessageSystemData(string personaID, string message)
            :base(personaID, message, "system")
        { }
    }

    /// <summary>
    /// Message for nimble about a custom message type
    /// </summary>
    public class NimbleMessageChallengeData : NimbleMessageData
    {
        protected IxlaRia.ChallengeManager ChallengeManagerData;

        /// <summary>
        /// The payload is built from the message, the player's game metadata and the challenge id;
        /// challengeData must not be null, since its members are read before the base constructor
        /// runs.
        /// </summary>
        public NimbleMessageChallengeData(string personaID, string message, IxlaRia.ChallengeManager challengeData)
                :base(personaID, ChallengeMessage.BuildChallengeMessage(message, challengeData.GameMetadataPlayer, challengeData.ChallengeID), "challenge")
        {
            // The challenge manager is kept alongside the built string so receivers of the data
            // can reach it later.
            ChallengeManagerData = challengeData;
        }

        public IxlaRia.ChallengeManager ChallengeData
        {
            get { return ChallengeManagerData; }
        }
    }

    /// <summary>
    /// Message for nimble about inviting to a challenge
    /// </summary>
    public class NimbleChallengeInviteData : NimbleMessageChallengeData
    {
        public NimbleChallengeInviteData(string personaID, IxlaRia.ChallengeManager challengeData)
            : base(personaID, NimbleChallengeMessage.InviteToBattle, challengeData)
        {
        }
    }

    /// <summary>
    /// Message for nimble about Accepting a challenge
    /// </summary>
    public class NimbleChallengeAcceptData : NimbleMessageChallengeData
    {
        public NimbleChallengeAcceptData(string personaID, IxlaRia.ChallengeManager challengeData)
            : base(personaID, NimbleChallengeMessage.AcceptBattle, challengeData)
        {
        }
    }

    /// <summary>
    /// Message for nimble about Declining a challenge
    /// </summary>
    public class NimbleChallengeDeclineData : NimbleMessageChallengeData
    {
        public NimbleChallengeDeclineData(string personaID, IxlaRia.ChallengeManager challengeData)
            : base(personaID, NimbleChallengeMessage.CancelBattle, challengeData)
        {
        }
    }

    /// <summary>
    /// Message for nimble about Automatically Declining a challenge
    /// </summary>
    public class NimbleChallengeAutoDeclineData : NimbleMessageChallengeData
    {
        public NimbleChallengeAutoDeclineData(string personaID, IxlaRia.ChallengeManager challengeData)
            : base(personaID, NimbleChallengeMessage.AutoDeclineBattle, challengeData)
        {
        }
    }

    /// <summary>
    /// Message for nimble about Declining a challenge because of Incompatible metadata versions
    /// </summary>
    public class NimbleChallengeIncompatibleDeclineData : NimbleMessageChallengeData
    {
        public NimbleChallengeIncompatibleDeclineData(string personaID, IxlaRia.ChallengeManager challengeData)
            : base(personaID, NimbleChallengeMessage.IncompatibleDeclineBattle, challengeData)
        {
        }
    }
}
