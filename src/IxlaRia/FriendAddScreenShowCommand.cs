/*
 * Signal and command pair that loads the add-friend screen from its configured prefab path.
 */
namespace IxlaRia
{
	public class FriendAddScreenShowSignal : strange.extensions.signal.impl.Signal
	{
	}


	public class FriendAddScreenShowCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IScreenLoader ScreenLoader { get; set; }

		public override void Execute()
		{
			ScreenLoader.LoadScreenView<AddFriendView>(PrefabPathConfigKey.AddFriend);
		}
	}
}
