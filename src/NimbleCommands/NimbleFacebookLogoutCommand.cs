/*
 * Logs out of Facebook, removes every cached Facebook friend from FriendsDatabase by persona ID,
 * clears the shared IxlaRiaFriends list and reports Success; there is no failure path.
 */
using IxlaRia;
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFacebookLogoutSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleFacebookLogoutCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		[Inject]
		public FriendsDatabase FriendsDatabase { private get; set; }

		public override void Execute()
		{
			Logout();
		}

		public void Logout()
		{
			IxlaRiaWrapper.NimbleFacebook.Logout();
            foreach(IxlaRiaFriend af in IxlaRiaFriends.Friends)
            {
                // Null entries are skipped here, and Clear below drops them with the rest.
                if (af != null)
                    FriendsDatabase.Remove(af.PersonaID);
            }
            IxlaRiaFriends.Friends.Clear();
			NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
		}
	}
}
