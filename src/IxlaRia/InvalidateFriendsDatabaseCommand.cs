/*
 * Clears the injected friends database and does nothing if it is null. It is dispatched by the
 * player data invalidation command.
 */
using strange.extensions.command.impl;

namespace IxlaRia
{
    public class InvalidateFriendsDatabaseCommand : Command
    {
        [Inject]
        public FriendsDatabase FriendsDatabase 
        {
            private get; 
            set; 
        }

        public override void Execute()
        {
            if (FriendsDatabase != null)
            {
                FriendsDatabase.Clear();
            }
        }
    }
}
