/*
 * Inbox notification contract: Connect reports through a callback, and notification and disconnect
 * listeners are added as callbacks that each return a listener handle.
 */
using UnityEngine;

namespace IxlaRia
{
    public interface NimbleInboxNotificationService
    {
        void Connect (NimbleBridge_InboxNotificationService.ConnectCallback callback);
        void Disconnect();

        /// <summary>
        /// Keep the returned handle, because removal takes that handle, not the original callback.
        /// </summary>
        NimbleBridge_InboxNotificationService.NotificationListener AddNotificationListener(NimbleBridge_InboxNotificationService.NotificationCallback callback);
        void RemoveNotificationListener(NimbleBridge_InboxNotificationService.NotificationListener listener);

        NimbleBridge_InboxNotificationService.DisconnectedListener AddDisconnectedListener(NimbleBridge_InboxNotificationService.DisconnectedCallback callback);
        void RemoveDisconnectedListener(NimbleBridge_InboxNotificationService.DisconnectedListener listener);        
    }       
}
