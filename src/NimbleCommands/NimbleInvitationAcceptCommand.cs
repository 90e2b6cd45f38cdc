using System;
using strange.extensions.injector.impl;
using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// Accept a particular invitation request for an account in the Invitations Database
    /// When this completes successfully, the friend associated with the Id will be moved from the
    /// Invitation Database over to the Friends Database
    /// </summary>
    public class NimbleInvitationAcceptCommand : NimbleCommand
    {
        [Inject]
        public string FriendUserId { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        [Inject]
        public IxlaRia.FriendsDatabase FriendsDatabase { private get; set; }

        /// <summary>
        /// When this command executes successfully, the friendRecord will be removed from
        /// the invitations database and added to the friends database
        /// </summary>
        [Inject]
        public IxlaRia.InvitationsDatabase InvitationsDatabase { private get; set; }

        [Inject]
        public IxlaRia.OnNumberOfInvitesChangedSignal OnNumberOfInvitesChangedSignal { private get; set; }

        public override void Execute()
        {
            if(!IxlaRiaWrapper.NimbleNexus.IsReady)
            {
                NimbleCommandDelegate(NimbleCommandStatus.FailNimbleNotReady);
                return;
            }

            // On success the callback moves the record from the invitations database into the
            // friends database before reporting Success, so listeners see the updated databases.
            IxlaRiaWrapper.NimbleFriends.AcceptInvitation(FriendUserId, AcceptInvitationCallback);
        }

        private void AcceptInvitationCallback(NimbleBridge_Error response)
        {
            if (!response.IsSuccess())
            {
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
                return;
            }

            // The local move happens only after the server accepted; on failure both databases
            // stay as they were.
            CopyFriendRecordFromInvitationsToFriendsDatabase();

            NimbleCommandDelegate(NimbleCommandStatus.Success);
        }

        private void CopyFriendRecordFromInvitationsToFriendsDatabase()
        {
            // If either database was not injected, the move is skipped but the command still
            // reports Success.
            if (InvitationsDatabase != null && FriendsDatabase != null)
            {
                IxlaRia.FriendRecord record = InvitationsDatabase.GetRecordForPersonaId(FriendUserId);
                if (record != null)
                {
                    // Subscribe to presence before adding, so the new friend's online status
                    // starts updating as soon as it is listed.
                    IxlaRiaWrapper.NimblePresence.SubscribeToUserPresenceUpdates(new System.Collections.Generic.List<string>() { record.PersonaId });
                    FriendsDatabase.Add(record);
                    InvitationsDatabase.Remove(record);
                    // The count is read after Remove, so listeners get the remaining number of
                    // invitations.
                    OnNumberOfInvitesChangedSignal.Dispatch(InvitationsDatabase.FriendRecords.Count);
                }
            }
        }
    }
}
