namespace IxlaRia
{
    /// <summary>
    /// One entry of a chat log: who it is with, the text, when, its direction and its kind.
    /// </summary>
    public class ChatEventRecord
    {
        public enum ChatEventType
        {
            DirectChatEvent,
            SystemChatEvent,
            SystemEvent
        }

        public enum ChatEventDirection
        {
            Incoming,
            Outgoing
        }

        public string PersonaId;
        public string Message;
        public long TimeStamp;
        public string MessageId;
        public ChatEventType EventType;
        public ChatEventDirection EventDir;

        /// <summary>
        /// Set for a message that arrives already read (an old message replayed from history).
        /// </summary>
        public bool HasBeenRead;

        private ChatEventRecord(string personaId, string message, long timeStamp, ChatEventType eventType, ChatEventDirection eventDir)
        {
            PersonaId = personaId;
            Message = message;
            TimeStamp = timeStamp;
            EventType = eventType;
            EventDir = eventDir;
        }

        public static ChatEventRecord CreateDirectMsg(string personaId, string message, long timeStamp, bool isRead)
        {
            ChatEventRecord record = new ChatEventRecord(personaId, message, timeStamp, ChatEventType.DirectChatEvent, ChatEventDirection.Incoming);
            record.HasBeenRead = isRead;
            return record;
        }

        public static ChatEventRecord CreateOutgoingDirectMsg(string personaId, string message, long timeStamp)
        {
            ChatEventRecord record = new ChatEventRecord(personaId, message, timeStamp, ChatEventType.DirectChatEvent, ChatEventDirection.Outgoing);
            record.HasBeenRead = true;
            return record;
        }

        public static ChatEventRecord CreateSystemChatMsg(string personaId, string message)
        {
            ChatEventRecord record = new ChatEventRecord(personaId, message, TimeHelper.GetUtcNowUnixTimeInSeconds(), ChatEventType.SystemChatEvent, ChatEventDirection.Outgoing);
            record.HasBeenRead = true;
            return record;
        }

        public static ChatEventRecord CreateIncomingSystemInternalMsg(string personaId, string message, long timeStamp)
        {
            return new ChatEventRecord(personaId, message, timeStamp, ChatEventType.SystemEvent, ChatEventDirection.Incoming);
        }

        public bool IsOutgoing()
        {
            return EventDir == ChatEventDirection.Outgoing;
        }

        /// <summary>
        /// Only a friend's direct message leads from its toast to the chat with them.
        /// </summary>
        public bool AllowToastPressToChat()
        {
            return EventType == ChatEventType.DirectChatEvent;
        }

        /// <summary>
        /// True for the internal system notices that arrive in a friend's log, which are not shown
        /// as the friend's last message.
        /// </summary>
        public bool IsSystemIncoming()
        {
            return EventDir == ChatEventDirection.Incoming && EventType == ChatEventType.SystemEvent;
        }
    }
}
