/*
 * Keeps one persona's chat events in a list and counts the incoming unread ones. Each log owns its
 * own event-added and unread-count signals, and callers subscribe to them through the getters.
 * Adding an event updates the count before the added signal fires, so listeners of either signal
 * see a consistent count.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

namespace IxlaRia
{
    public class ChatLogEventAddedSignal : Signal<ChatEventRecord> { }

    public class ChatLogUnreadMessageCountChangedSignal : Signal<IChatLog> { }

    /// <summary>
    /// The chat log with one persona: the events in the order they were added and the count of
    /// incoming messages not yet read.
    /// </summary>
    public class ChatLog : IChatLog
    {
        private readonly List<ChatEventRecord> log = new List<ChatEventRecord>();
        private readonly ChatLogEventAddedSignal addedEventSignal = new ChatLogEventAddedSignal();
        private readonly ChatLogUnreadMessageCountChangedSignal unreadMessageCountChangedSignal = new ChatLogUnreadMessageCountChangedSignal();
        /// <summary>
        /// Changed only through CountUnread, so every real change fires the unread signal.
        /// </summary>
        private int countUnread;

        public string PersonaId { get; private set; }

        public int CountUnread
        {
            get { return countUnread; }
            set
            {
                // Assigning the same value fires nothing; MarkAllMessagesAsRead on a log with no
                // unread messages is silent.
                if (countUnread != value)
                {
                    countUnread = value;
                    unreadMessageCountChangedSignal.Dispatch(this);
                }
            }
        }

        public List<ChatEventRecord> Log
        {
            get { return log; }
        }

        public void SetPersonaId(string pid)
        {
            PersonaId = pid;
        }

        public void MarkAllMessagesAsRead()
        {
            for (int i = 0; i < log.Count; i++)
            {
                log[i].HasBeenRead = true;
            }
            CountUnread = 0;
        }

        public void Add(ChatEventRecord chatEvent)
        {
            log.Add(chatEvent);
            // Outgoing events, already read events and incoming SystemEvent notices are not
            // counted.
            if (chatEvent.EventDir == ChatEventRecord.ChatEventDirection.Incoming && !chatEvent.HasBeenRead && !chatEvent.IsSystemIncoming())
            {
                CountUnread = countUnread + 1;
            }
            addedEventSignal.Dispatch(chatEvent);
        }

        public ChatLogEventAddedSignal GetAddedEventSignal()
        {
            return addedEventSignal;
        }

        public ChatLogUnreadMessageCountChangedSignal GetUnreadMessageCountChangedSignal()
        {
            return unreadMessageCountChangedSignal;
        }
    }
}
