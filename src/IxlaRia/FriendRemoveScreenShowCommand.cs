/*
 * The signal carries a FriendRecord, which the command receives by injection. The command loads
 * the remove-friend view and gives it the record and its anonymous flag.
 */
namespace IxlaRia
{
	public class FriendRemoveScreenShowSignal : strange.extensions.signal.impl.Signal<FriendRecord>
	{
	}

	public class FriendRemoveScreenShowCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IScreenLoader ScreenLoader { get; set; }

		[Inject]
		public FriendRecord FriendRecord { get; set; }


		public override void Execute()
		{
			RemoveFriendView viewContext = ScreenLoader.LoadScreenView<RemoveFriendView>(PrefabPathConfigKey.DeleteFriend);
			if (null != viewContext)
			{
				viewContext.FriendRecord = this.FriendRecord;
				viewContext.SetRemoveButtonState(FriendRecord.IsAnonymousFriend);
			}
		}
	}
}
