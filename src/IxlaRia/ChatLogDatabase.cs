/*
 * Maps persona ids to ChatLog instances, creating each log on first request through GetOrCreate.
 * Every lookup, including reads such as getting a signal, creates a log if none exists. The
 * database listens to each log's unread signal and forwards it to the global
 * OnChatUnreadMessageCountChangedSignal, while GetUnreadMessageCount sums the counts on demand.
 */
using System.Collections.Generic;

namespace IxlaRia
{
    /// <summary>
    /// Holds one chat log per persona id, made on first use, and reports every change of a log's
    /// unread count on the global unread-count signal.
    /// </summary>
    public class ChatLogDatabase
    {
        [Inject]
        public OnChatUnreadMessageCountChangedSignal OnChatUnreadMessageCountChangedSignal { private get; set; }

        /// <summary>
        /// A null persona id is stored under the empty-string key, so null and "" share one log;
        /// that log's PersonaId keeps the value it was first made with.
        /// </summary>
        private readonly Dictionary<string, ChatLog> logs = new Dictionary<string, ChatLog>();

        public IChatLog GetChatLogForPersonaId(string personaId)
        {
            return GetOrCreate(personaId);
        }

        public void AddChatEvent(ChatEventRecord chatEvent)
        {
            GetOrCreate(chatEvent.PersonaId).Add(chatEvent);
        }

        public ChatLogEventAddedSignal GetEventAddedSignal(string personaId)
        {
            return GetOrCreate(personaId).GetAddedEventSignal();
        }

        public ChatLogUnreadMessageCountChangedSignal GetUnreadMessageCountChangedSignal(string personaId)
        {
            return GetOrCreate(personaId).GetUnreadMessageCountChangedSignal();
        }

        public void MarkAllMessagesAsRead(string personaId)
        {
            GetOrCreate(personaId).MarkAllMessagesAsRead();
        }

        public int GetUnreadMessageCount()
        {
            int count = 0;
            foreach (ChatLog log in logs.Values)
            {
                count += log.CountUnread;
            }
            return count;
        }

        public void Clear()
        {
            // Counts are zeroed before the logs are dropped, so each nonzero log reports its drop
            // to zero on the global signal; logs that are already at zero report nothing.
            foreach (ChatLog log in logs.Values)
            {
                log.CountUnread = 0;
            }
            logs.Clear();
        }

        private ChatLog GetOrCreate(string personaId)
        {
            string key = personaId ?? string.Empty;
            ChatLog log;
            if (!logs.TryGetValue(key, out log))
            {
                log = new ChatLog();
                log.SetPersonaId(personaId);
                // The listener is added once, when the log is created.
                log.GetUnreadMessageCountChangedSignal().AddListener(OnUnreadMessageCountChanged);
                logs[key] = log;
            }
            return log;
        }

        private void OnUnreadMessageCountChanged(IChatLog log)
        {
            if (OnChatUnreadMessageCountChangedSignal != null)
            {
                // The cast holds because only ChatLog instances are ever registered here.
                OnChatUnreadMessageCountChangedSignal.Dispatch((ChatLog)log);
            }
        }
    }
}
