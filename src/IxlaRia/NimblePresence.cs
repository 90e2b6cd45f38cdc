/*
 * Presence contract: connect or reconnect with a bool result callback, register status, error and
 * disconnection callbacks in one call, and subscribe or unsubscribe lists of persona ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace IxlaRia
{
    public interface NimblePresence
    {
        void ConnectToPresenceService(Action<bool> callback);
        void ReconnectToPresenceService(Action<bool> callback);
        void SetPresenceStatusCallback(Action<NimbleBridge_PresenceService.PresenceStatusUpdate> presenceStatusCallback, Action<NimbleBridge_Error, string> presenceErrorCallback, Action<NimbleBridge_MessagingService.DisconnectionReason> disconnectedCallback);
        void SubscribeToUserPresenceUpdates(List<string> personaIds);
        /// <summary>
        /// Unlike subscribing, unsubscribing returns a bool.
        /// </summary>
        bool UnsubscribeToUserPresenceUpdates(List<string> personaIds);
        void DisconnectFromPresenceService();
        void PresenceDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason);
    }       
}
