/*
 * Connects to the friends notification service and reports Success or FailNotConnected when the
 * service calls back. Retain keeps the command alive until that callback runs and calls Release.
 */
using strange.extensions.command.impl;

namespace NimbleCommands
{
	public class NimbleFriendNotificiationServiceConnectSignal : strange.extensions.signal.impl.Signal<NimbleCommandDelegate> { }
	
	public class NimbleFriendNotificiationServiceConnectCommand : NimbleCommand
	{
		[Inject]
		public IxlaRiaWrapper IxlaRiaWrapper { private get; set; }
		
		public override void Execute()
		{
			Retain();
			
			// The callback is set before connecting, so the result of this attempt reaches this
			// command.
			IxlaRiaWrapper.NimbleFriends.SetOnConnectionCallback(OnFriendsNotificationsServiceConnected);
			IxlaRiaWrapper.NimbleFriends.ConnectToFriendsNotificationService();
		}
		
		void OnFriendsNotificationsServiceConnected(bool isConnected)
		{
			if (isConnected)
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.Success);
			}
			else
			{
				NimbleCommandDelegate.Invoke(NimbleCommandStatus.FailNotConnected);
			}
			
			Release();
		}
	}
}
