using NimbleCommands;
using strange.extensions.command.impl;

namespace IxlaRia
{
    /// <summary>
    /// Removes the friend on the service. The delete command checks the friendship first, so a
    /// friend who already removed the player is not deleted twice.
    /// </summary>
    public class FriendRemoveCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.DeleteFriend(FriendRecord.PersonaId, true, status => { });
        }
    }

    public class FriendsFetchInvitesCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.FetchInboundInvitations(status => { });
        }
    }

    public class FriendsFetchWithPresenceSubscribeCommand : Command
    {
        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.FetchFriendsAndSubscribeToPresence(status => { });
        }
    }

    public class FriendPlayerAcceptInviteCommand : Command
    {
        [Inject]
        public string PersonaId { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.AcceptFriendRequest(PersonaId, status => { });
        }
    }

    public class FriendPlayerDeclineInviteCommand : Command
    {
        [Inject]
        public string PersonaId { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.DeclineFriendRequest(PersonaId, status => { });
        }
    }

    /// <summary>
    /// An invitation notified by the service joins the invitations database once, and the
    /// pending count is announced.
    /// </summary>
    public class FriendInviteReceivedCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public InvitationsDatabase InvitationsDatabase { private get; set; }

        [Inject]
        public OnNumberOfInvitesChangedSignal OnNumberOfInvitesChangedSignal { private get; set; }

        public override void Execute()
        {
            if (!InvitationsDatabase.IsKeyPresentInFriendsMap(FriendRecord.PersonaId))
            {
                InvitationsDatabase.Add(FriendRecord);
            }
            OnNumberOfInvitesChangedSignal.Dispatch(InvitationsDatabase.FriendRecords.Count);
        }
    }

    /// <summary>
    /// A player accepted the local player's invitation: the friends list is fetched again, which
    /// adds the new friend and subscribes to their presence.
    /// </summary>
    public class FriendInviteAcceptedCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            IxlaRiaWrapper.FetchFriendsAndSubscribeToPresence(status => { });
        }
    }

    /// <summary>
    /// Applies a presence update from the service to the friend it names, if the friend is known.
    /// The update's status is the message the friend's client broadcast
    /// (IxlaRiaUser.BuildUserPresenceMessage): its state, COPPA flag, version and game metadata.
    /// </summary>
    public class FriendPresenceReceivedCommand : Command
    {
        [Inject]
        public NimblePresenceMessage PresenceMessage { private get; set; }

        [Inject]
        public FriendsDatabase FriendsDatabase { private get; set; }

        [Inject]
        public UserPresenceMap UserPresenceMap { private get; set; }

        public override void Execute()
        {
            FriendRecord record = FriendsDatabase.GetRecordForPersonaId(PresenceMessage.PersonaId);
            // An empty status (no message) is the offline one.
            UserPresenceMessage message = string.IsNullOrEmpty(PresenceMessage.Status) ? null : UserPresenceMessage.Deserialize(PresenceMessage.Status);
            UserPresence presence = UserPresenceMap.Find(message == null ? string.Empty : message.State);
            if (record != null && presence != null)
            {
                if (message != null)
                {
                    record.IsCoppaCompliant = message.IsCoppaCompliant;
                    record.SetIxlaRiaVersion(message.IxlaRiaVersion);
                    record.SetCustomGameMeta(message.GameCustom);
                }
                record.SetPresenceStatus(presence);
            }
        }
    }

    /// <summary>
    /// Tells the online/offline listeners about a friend whose presence changed.
    /// </summary>
    public class FriendPresenceUpdatedCommand : Command
    {
        [Inject]
        public FriendRecord FriendRecord { private get; set; }

        [Inject]
        public FriendCameOnlineSignal FriendCameOnlineSignal { private get; set; }

        [Inject]
        public FriendWentOfflineSignal FriendWentOfflineSignal { private get; set; }

        public override void Execute()
        {
            if (FriendRecord.PresenceStatus != null && FriendRecord.PresenceStatus.IsOnline)
            {
                FriendCameOnlineSignal.Dispatch(FriendRecord);
            }
            else
            {
                FriendWentOfflineSignal.Dispatch(FriendRecord);
            }
        }
    }
}
