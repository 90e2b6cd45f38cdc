using UnityEngine;
using System;

namespace IxlaRia
{
    /// <summary>
    /// Adapts the Nimble friends and notification services to NimbleFriends, tracks the connection
    /// state and forwards notifications to one settable callback.
    /// </summary>
    public class NimbleFriendsWrapper : NimbleFriends
    {
        private readonly NimbleBridge_FriendsService WrappedFriendsService;
        private readonly NimbleBridge_FriendsNotificationService WrappedFriendsNotificationService;

        private NimbleBridge_FriendsNotificationService.NotificationListener friendsNotificationListener;
        private bool isConnected = false;

        private System.Action<NimbleBridge_FriendsNotificationService.FriendsNotification> friendsNotificationCallback;
        private NimbleBridge_FriendsNotificationService.DisconnectedListener friendsDisconnectedListener;

        private System.Action<bool> onConnectionCallback;
        private System.Action<NimbleBridge_MessagingService.DisconnectionReason> onDisconnectedCallback;


        public NimbleFriendsWrapper()
        {
            this.WrappedFriendsService = NimbleBridge_FriendsService.GetComponent();
            this.WrappedFriendsNotificationService = NimbleBridge_FriendsNotificationService.GetComponent();
        }

        /// <summary>
        /// Sends a friendship invitation to another user.
        /// </summary>
        /// <param name="userId">Nimble User ID</param>
        /// <param name="callback">Generic callback for result of sending invitation.</param>
        public void SendInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback)
        {
            this.WrappedFriendsService.SendInvitation(userId, callback);
        }

        /// <summary>
        /// Deletes a friend.
        /// </summary>
        /// <param name="userId">Nimble User ID</param>
        /// <param name="callback">Generic callback for result of deleting.</param>
        public void DeleteFriend(string userId, NimbleBridge_FriendsService.GenericCallback callback)
        {
            this.WrappedFriendsService.DeleteFriend(userId, callback);
        }

        /// <summary>
        /// Accepts an invitation from another user.
        /// </summary>
        /// <param name="userId">Nimble User ID</param>
        /// <param name="callback">Generic callback for result of accepting.</param>
        public void AcceptInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback)
        {
            this.WrappedFriendsService.AcceptInvitation(userId, callback);
        }

        /// <summary>
        /// Declines an invitation from another user.
        /// </summary>
        /// <param name="userId">Nimble User ID</param>
        /// <param name="callback">Generic callback for result of declining.</param>
        public void DeclineInvitation(string userId, NimbleBridge_FriendsService.GenericCallback callback)
        {
            this.WrappedFriendsService.DeclineInvitation(userId, callback);
        }

        /// <summary>
        /// Connects to the friends notification service.  When the connect callback is resolved, callbacks will be triggered for
        /// incoming friend requests (Received, CancelledByOtherPlayer, Accepted) and disconnection notifications (FinalConnectionFailure). 
        /// 
        /// As well, callbacks will be triggered if another player sends a presence update on a subscribed presence channel, or if 
        /// the user connects/disconnects from a presence channel.
        /// </summary>
        public void ConnectToFriendsNotificationService()
        {
            // Listeners are attached only once this connect succeeds, inside the callback.
            this.WrappedFriendsNotificationService.Connect(this.FriendsNotificationServiceConnectCallback);
        }

        /// <summary>
        /// Reconnects to the friends notification service.  When the connect callback is resolved, callbacks will continue to be triggered for
        /// incoming friend requests (Received, CancelledByOtherPlayer, Accepted) and disconnection notifications (FinalConnectionFailure). 
        /// 
        /// Registered listeners should continue to operate as they did in the previous connection.
        ///
        /// Note: This function should not be called unless a valid connection has already been established.
        /// Re-connecting can be used for connection tracking/logging, or to establish a new connection with the back-end after
        /// a FinalConnectionFailure.
        /// </summary>
        public void ReconnectToFriendsNotificationService()
        {
            this.WrappedFriendsNotificationService.Connect(this.FriendsNotificationServiceReconnectCallback);
        }

        private void FriendsNotificationServiceConnectCallback(NimbleBridge_Error friendNotificationError)
        {
            if (friendNotificationError.IsNull())
            {
                this.isConnected = true;

                // Old listeners are removed before new ones are added so a repeated connect never
                // leaves duplicate notification listeners.
                RemoveRegisteredListeners();
                AddNotificationListeners();
            }
            else
            {
                this.isConnected = false;
            }

            // The connection callback is one-shot: it is cleared after firing and must be set
            // again before the next connect.
            if(this.onConnectionCallback != null)
            {
                this.onConnectionCallback(this.isConnected);
                this.onConnectionCallback = null;
            }
        }

        /// <summary>
        /// Behaves the same as the connect callback; both consume the same one-shot
        /// onConnectionCallback.
        /// </summary>
        private void FriendsNotificationServiceReconnectCallback(NimbleBridge_Error friendNotificationError)
        {
            if (friendNotificationError.IsNull())
            {
                this.isConnected = true;

                RemoveRegisteredListeners();
                AddNotificationListeners();
            }
            else
            {
                this.isConnected = false;
            }

            if(this.onConnectionCallback != null)
            {
                this.onConnectionCallback(this.isConnected);
                this.onConnectionCallback = null;
            }
        }

        private void AddNotificationListeners()
        {
            // The returned handles are kept because removal needs the same listener objects.
            this.friendsNotificationListener = this.WrappedFriendsNotificationService.AddFriendsNotificationListener(FriendsNotificationCallback);
            this.friendsDisconnectedListener = this.WrappedFriendsNotificationService.AddFriendsDisconnectedListener(FriendsNotificationDisconnectedCallback);
        }

        private void RemoveRegisteredListeners()
        {
            if (this.friendsDisconnectedListener != null)
            {
                this.WrappedFriendsNotificationService.RemoveFriendsDisconnectedListener(friendsDisconnectedListener);
                this.friendsDisconnectedListener = null;
            }

            if (this.friendsNotificationListener != null)
            {
                this.WrappedFriendsNotificationService.RemoveFriendsNotificationListener(friendsNotificationListener);
                this.friendsNotificationListener = null;
            }
        }

        public void SetFriendsNotificationCallback(Action<NimbleBridge_FriendsNotificationService.FriendsNotification> notification)
        {
            this.friendsNotificationCallback = notification;
        }

        public void SetOnConnectionCallback(Action<bool> callback)
        {
            this.onConnectionCallback = callback;
        }

        public void SetOnDisconnectedCallback(Action<NimbleBridge_MessagingService.DisconnectionReason> callback)
        {
            this.onDisconnectedCallback = callback;
        }

        /// <summary>
        /// Disconnects from the friends notification service.
        ///
        /// The NimbleClient will attempt a disconnect with the backend, core listeners will be cleared and game played notifications will cause failures until after
        /// a subsequent connection attempt.
        /// </summary>
        public void DisconnectFromFriendsNotificationService()
        {
            // Listeners are removed even when not connected; Disconnect on the service is only
            // called while connected.
            RemoveRegisteredListeners();

            if (this.isConnected)
            {
                this.WrappedFriendsNotificationService.Disconnect();
            }
        }

        private void FriendsNotificationCallback(NimbleBridge_FriendsNotificationService.FriendsNotification notification)
        {
            if (this.friendsNotificationCallback != null)
            {
                this.friendsNotificationCallback(notification);
            }
        }

        /// <summary>
        /// After a disconnect the listeners are dropped, so notifications stop until a new connect
        /// succeeds. The disconnect callback is also one-shot.
        /// </summary>
        public void FriendsNotificationDisconnectedCallback(NimbleBridge_MessagingService.DisconnectionReason disconnectionReason)
        {
            this.isConnected = false;

            if (this.onDisconnectedCallback != null)
            {
                this.onDisconnectedCallback(disconnectionReason);
                this.onDisconnectedCallback = null;
            }

            RemoveRegisteredListeners();
        }

        public void FetchFriendListWithDisplayNames(int startIndex, int count, NimbleBridge_FriendsService.UserListCallback callback)
        {
            // The true argument passed alongside the range is requested by this wrapper on every
            // fetch; count is the page size starting at startIndex.
            this.WrappedFriendsService.FetchFriendList(startIndex, count, true, callback);
        }

        public void FetchInboundInvitations(int startIndex, int count, NimbleBridge_FriendsService.UserListCallback callback)
        {
            this.WrappedFriendsService.FetchInboundInvitations(startIndex, count, true, callback);
        }

        public void CheckFriendship(string userId, NimbleBridge_FriendsService.CheckFriendshipCallback callback)
        {
            this.WrappedFriendsService.CheckFriendship(userId, callback);
        }
    }
}
