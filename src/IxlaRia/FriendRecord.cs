/*
 * Holds one friend's identity, presence and chat state, and reports changes through signals. A
 * record is built either from a friends-service user or from a persona id and display name. Either
 * way it starts offline, with an unknown version and no chat channel. Its name is swapped for a
 * mapped social-network name when IxlaRiaUser's static map holds the persona id. SetSignals must
 * run before SetPresenceStatus or before a non-null ChatChannel is assigned, because both dispatch
 * on the signals it stores. A presence change from offline to online raises
 * ShouldFetchChannelHistory until ChannelHistoryFetched clears it.
 */
using UnityEngine;
using System;
using strange.extensions.signal.impl;
using IxlaRia;

namespace IxlaRia
{
    public class FriendRecord
    {

        //Mandatory
        private string PersonaIdInternal;
        /// <summary>
        /// Read-only after construction; FriendsDatabase uses this value as the dictionary key for
        /// the record.
        /// </summary>
        public string PersonaId { get { return this.PersonaIdInternal; } }
        public string DisplayName { get; set; }
        public UserPresence PresenceStatus { get; set; }
        public bool IsAnonymousFriend { get; set; }
        public Version IxlaRiaVersion { get; private set; }
        public int UnreadMessageCount { get; set; }
        public bool IsCoppaCompliant { get; set; }
        /// <summary>
        /// Custom Game Meta serialized as JSON (can be null). 
        /// </summary>
        public string CustomGameMeta { get; set; }

        //Communication
        public bool IsConnectedToChatChannel { get; set; }
        private NimbleBridge_MessagingChannel ChatChannelInternal;
        public NimbleBridge_MessagingChannel ChatChannel 
        { 
            get
            {
                return this.ChatChannelInternal;
            }
            set
            {
                this.ChatChannelInternal = value;
                // The flag is derived from the channel, so assigning null marks the friend
                // disconnected without dispatching anything.
                this.IsConnectedToChatChannel = ChatChannelInternal != null;

                if (IsConnectedToChatChannel)
                {
                    // Dispatches on the shared signal handed in by SetSignals; assigning the same
                    // non-null channel again dispatches again.
                    OnFriendChatChannelAdded.Dispatch(this);
                }
            }
        }

        public ChatChannelListener ChannelListernerInstance { get; set; }
        /// <summary>
        /// Set only by SetPresenceStatus on an offline-to-online change and cleared only by
        /// ChannelHistoryFetched.
        /// </summary>
        public bool ShouldFetchChannelHistory { get; private set; }
        public PendingMessage ChatChannelPendingMessages = new PendingMessage();
        /// <summary>
        /// Per-record signal for listeners that care about this one friend; the global signal below
        /// fires for every record.
        /// </summary>
        public OnFriendPresenceUpdatedSignal FriendPresenceUpdatedSignal = new OnFriendPresenceUpdatedSignal();

        private OnFriendPresenceUpdatedSignal GlobalFriendPresenceUpdatedSignal;
        private OnFriendChatChannelAdded OnFriendChatChannelAdded;


        /// <summary>
        /// With a null user, the persona id and display name stay null and the social-name lookup
        /// is skipped.
        /// </summary>
        public FriendRecord(NimbleBridge_FriendsUser user)
        {
            this.IsAnonymousFriend = true;
            this.UnreadMessageCount = 0;

            if(user != null)
            {
                this.PersonaIdInternal = user.UserId;
                this.DisplayName = user.DisplayName;
                // Must run after the persona id is set, because the lookup keys on PersonaId; a
                // hit overrides the anonymous flag set just above.
                this.ReplaceInGameDisplayNameWithSocialNetworkNameIfConnected();
            }

            this.PresenceStatus = UserPresence.CreateDefault_Offline();
            this.IxlaRiaVersion = IxlaRiaConfig.UnknownVersion;
            this.IsConnectedToChatChannel = false;
            this.ShouldFetchChannelHistory = false;
        }

        /// <summary>
        /// Produces the same starting state as the other constructor; ShouldFetchChannelHistory
        /// keeps its default false.
        /// </summary>
        public FriendRecord(string personaId, string displayName)
        {
            this.IsAnonymousFriend = true;
            this.UnreadMessageCount = 0;

            this.PersonaIdInternal = personaId;
            this.DisplayName = displayName;
            this.ReplaceInGameDisplayNameWithSocialNetworkNameIfConnected();

            this.PresenceStatus = UserPresence.CreateDefault_Offline();
            this.IxlaRiaVersion = IxlaRiaConfig.UnknownVersion;
            this.IsConnectedToChatChannel = false;
        }

        public void SetSignals(OnFriendPresenceUpdatedSignal globalFriendPresenceUpdatedSignal, OnFriendChatChannelAdded onFriendChatChannelAdded)
        {
            this.GlobalFriendPresenceUpdatedSignal = globalFriendPresenceUpdatedSignal;
            this.OnFriendChatChannelAdded = onFriendChatChannelAdded;
        }

        public bool HasUnreadMessages()
        {
            return this.UnreadMessageCount > 0;
        }

        /// <summary>
        /// Overrides only when the map exists and contains the id. A hit also marks the friend
        /// non-anonymous, which makes FriendsNameValidator choose its Facebook validator for this
        /// record.
        /// </summary>
        private void ReplaceInGameDisplayNameWithSocialNetworkNameIfConnected()
        {
            if (IxlaRiaUser.StaticPersonaIDToFBNameMap != null &&
                IxlaRiaUser.StaticPersonaIDToFBNameMap.ContainsKey(this.PersonaId))
            {
                this.DisplayName = IxlaRiaUser.StaticPersonaIDToFBNameMap[this.PersonaId];
                this.IsAnonymousFriend = false;
            }
        }
        public void SetPresenceStatus(UserPresence presence)
        {
            // The stored status is compared before it is overwritten. Example: stored offline and
            // incoming online sets the flag; online to online leaves the flag unchanged.
            if (!this.PresenceStatus.IsOnline && presence.IsOnline)
            {
                this.ShouldFetchChannelHistory = true;
            }

            this.PresenceStatus = presence;
            // Per-record listeners are notified first, then the global signal.
            this.FriendPresenceUpdatedSignal.Dispatch(this);
            this.GlobalFriendPresenceUpdatedSignal.Dispatch(this);
        }

        public void ChannelHistoryFetched()
        {
            this.ShouldFetchChannelHistory = false;
        }

        public void SetIxlaRiaVersion(string version)
        {
            // Parsed with System.Version, so a string such as "2.1.0" works, but null or a
            // non-numeric string throws.
            this.IxlaRiaVersion = new Version(version);
        }

        public void SetCustomGameMeta(string meta)
        {
            this.CustomGameMeta = meta;
        }

        /// <summary>
        /// Called by the FriendsDatabase Add overloads when callers pass isAnonymousFriend as
        /// false.
        /// </summary>
        public void SetNonAnonymousFriend()
        {
            this.IsAnonymousFriend = false;
        }

        public OnFriendPresenceUpdatedSignal GetFriendPresenceUpdatedSignal()
        {
            return FriendPresenceUpdatedSignal;
        }
    }
}
