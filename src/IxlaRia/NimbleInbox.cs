/*
 * Inbox contract: fetch with a maxResults limit, and delete or mark read either one message id or
 * an array of ids.
 */
using UnityEngine;

namespace IxlaRia
{
    public interface NimbleInbox
    {
        void FetchMessages(FetchInboxCallback callback, int maxResults);
        void DeleteMessage(string messageId, InboxCallback callback);
        void DeleteMessages(string[] messageIds, InboxCallback callback);
        void MarkMessageRead(string messageId, InboxCallback callback);
        void MarkMessagesRead(string[] messageIds, InboxCallback callback);
    }
}
