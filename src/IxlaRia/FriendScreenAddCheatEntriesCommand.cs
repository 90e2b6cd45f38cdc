/*
 * Cheat command whose int code selects a FriendsMenuController action: 0 adds a fake invitation, 1
 * removes test entries, and any other value does nothing.
 */
namespace IxlaRia
{
	public class FriendScreenCheatAddEntrySignal : strange.extensions.signal.impl.Signal<int>
	{
	}

	public class FriendScreenAddCheatEntriesCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public FriendsMenuController Controller { get; set; }

		[Inject]
		public int commandCode { get; set; }

		public override void Execute()
		{
			switch (commandCode)
			{
				case 0:
					Controller.CheatAddInvitation();
					break;

				case 1:
					Controller.CheatDeleteInvitation();
					break;
			}
		}
	}
}
