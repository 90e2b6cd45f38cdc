/*
 * Fans one request out into four invalidation signals, dispatched in this order: friends,
 * invitations, chat, then Facebook info. Each signal runs whatever command is bound to it. The
 * binder passes the friends-service config flag when it binds the friends and invitations
 * commands.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class InitiateInvalidPlayerDataCommand : Command
    {
        [Inject]
        public InvalidateFriendsDatabaseSignal InvalidateFriendsDatabaseSignal
        {
            get;
            set;
        }

        [Inject]
        public InvalidateInvitationsDatabaseSignal InvalidateInvitationsDatabaseSignal 
        { 
            get; 
            set; 
        }

        [Inject]
        public InvalidateChatDatabaseSignal InvalidateChatDatabaseSignal
        {
            get;
            set;
        }

        [Inject]
        public InvalidateFacebookInfoSignal InvalidateFacebookInfoSignal
        {
            get;
            set;
        }

        public override void Execute()
        {
            InvalidateFriendsDatabaseSignal.Dispatch();
            InvalidateInvitationsDatabaseSignal.Dispatch();
            InvalidateChatDatabaseSignal.Dispatch();
            InvalidateFacebookInfoSignal.Dispatch();
        }
    } 
}
