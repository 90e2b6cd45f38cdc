/*
 * Timed command whose only work is starting the push notification service.
 */
using BravoNor.Application;

namespace BravoNor.PushNotifications
{
	public class StartPushNoteServiceCommand: TimedCommand
	{
		public StartPushNoteServiceCommand ()
		{
		}

		[Inject]
		public PushNotificationService PushNotificationService { private get; set; }
		
		protected override void OnExecute ()
		{
			PushNotificationService.StartService ();
		}
	}
}
