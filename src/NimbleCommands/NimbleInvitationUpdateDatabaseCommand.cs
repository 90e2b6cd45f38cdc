/*
 * Fetches up to ten inbound invitations from index zero. On success, it replaces the contents of
 * InvitationsDatabase with them, dispatches the new invite count, refreshes the invitation
 * display, dispatches OnInvitesFetchedSignal and then reports Success. During the add, a temporary
 * listener forwards each added record to FriendInviteReceivedSignal.
 */
using strange.extensions.injector.impl;
using IxlaRia;

namespace NimbleCommands
{
    /// <summary>
    /// This command will check Nimble for the list of accounts in the current user's Invitation Request
    /// list and update the Unity database accordingly
    /// </summary>
    public class NimbleInvitationUpdateDatabaseCommand : NimbleCommand
    {
        /// <summary>
        /// Page size for the single fetch in Execute; invitations beyond the first ten are not
        /// requested.
        /// </summary>
        private const int MAX_INVITATIONS_ALLOWED = 10;

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set;}

        [Inject]
        public IxlaRia.InvitationsDatabase InvitationsDatabase { private get; set; }

        [Inject]
        public IxlaRia.OnInvitesFetchedSignal OnInvitesFetchedSignal { private get; set; }

        [Inject]
        public IxlaRia.OnFriendInviteReceivedSignal FriendInviteReceivedSignal { private get; set; }

        [Inject]
        public IxlaRia.OnNumberOfInvitesChangedSignal OnNumberOfInvitesChangedSignal { private get; set; }

        public override void Execute()
        {
            FetchInvitationsList(0, MAX_INVITATIONS_ALLOWED);
        }

        public void FetchInvitationsList(int startIndex, int count)
        {
            IxlaRiaWrapper.NimbleFriends.FetchInboundInvitations(startIndex, count, FetchInboundInvitationsCallback);
        }

        private void FetchInboundInvitationsCallback(int startIndex, int countRequested, int count, NimbleBridge_FriendsUser[] users, NimbleBridge_Error response)
        {
            if (response.IsSuccess())
            {
                if (InvitationsDatabase != null)
                {
                    // Subscribed before Clear and Add and removed right after, so only records
                    // added by this refresh raise FriendInviteReceivedSignal.
                    InvitationsDatabase.FriendAddedSignal.AddListener(FriendInviteAdded);
                    InvitationsDatabase.Clear();
                    InvitationsDatabase.Add(users, true);
                    // The count comes from the fetched array, so 3 returned users dispatch 3.
                    OnNumberOfInvitesChangedSignal.Dispatch(users.Length);
                    InvitationsDatabase.FriendAddedSignal.RemoveListener(FriendInviteAdded);

                    IxlaRiaWrapper.Cheat_UpdateInvitationsDisplay();
                    OnInvitesFetchedSignal.Dispatch();
                }

                // Success is reported even when InvitationsDatabase is null and nothing was
                // stored.
                NimbleCommandDelegate(NimbleCommandStatus.Success);
            }
            else
            {
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
            }
        }

        private void FriendInviteAdded(IxlaRia.FriendRecord record)
        {
            FriendInviteReceivedSignal.Dispatch(record);
        }
    }
}
