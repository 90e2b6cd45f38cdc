/*
 * Clears the injected invitations database when one is present. It runs as one of the four steps
 * fanned out by the invalidation command.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class InvalidateInvitationsDatabaseCommand : Command
    {

        [Inject]
        public InvitationsDatabase InvitationsDatabase 
        {
            private get; 
            set; 
        }

        public override void Execute()
        {
            if (InvitationsDatabase != null)
            {
                InvitationsDatabase.Clear();
            }
        }
    }
}
