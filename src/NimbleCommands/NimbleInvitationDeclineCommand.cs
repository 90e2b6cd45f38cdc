/*
 * Declines the inbound invitation from FriendUserId through the friends service and reports the
 * outcome through NimbleCommandDelegate. It reports FailNimbleNotReady if Nexus is not ready, and
 * otherwise reports Success or Fail from the service response. It changes no local database.
 */
using IxlaRia;
using strange.extensions.injector.impl;

namespace NimbleCommands
{
    /// <summary>
    /// Command to decline an invitation request
    /// </summary>
    public class NimbleInvitationDeclineCommand : NimbleCommand
    {
        [Inject]
        public string FriendUserId { private get; set; }

        [Inject]
        public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }

        public override void Execute()
        {
            if(!IxlaRiaWrapper.NimbleNexus.IsReady)
            {
                NimbleCommandDelegate(NimbleCommandStatus.FailNimbleNotReady);
                // Returning here skips the service call, so the delegate is reported only once.
                return;
            }

            IxlaRiaWrapper.NimbleFriends.DeclineInvitation(FriendUserId, DeclineInvitationCallback);
        }

        private void DeclineInvitationCallback(NimbleBridge_Error response)
        {
            if (!response.IsSuccess())
            {
                NimbleCommandDelegate(NimbleCommandStatus.Fail);
                return;
            }

            NimbleCommandDelegate(NimbleCommandStatus.Success);
        }
    }
}
