/*
 * Contract for one chat log: an event list, a settable unread counter, and signals for added
 * events and unread-count changes.
 */
using System.Collections.Generic;

namespace IxlaRia
{
    public interface IChatLog
    {
        int CountUnread { get; set; }
        List<ChatEventRecord> Log { get; }
        void SetPersonaId(string pid);
        void MarkAllMessagesAsRead();
        void Add(ChatEventRecord chatEvent);
        ChatLogEventAddedSignal GetAddedEventSignal();
        ChatLogUnreadMessageCountChangedSignal GetUnreadMessageCountChangedSignal();
    }
}
