/*
 * Signal carrying seconds, text and a notification category, plus the command it triggers. The
 * command passes those three injected values to
 * HeroesLocalNotificationComponent.ScheduleLocalNotificationInSeconds.
 */
using strange.extensions.signal.impl;
using strange.extensions.command.api;
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.LocalNotifications
{
	public class ScheduleLocalNotificationSignal : Signal<int, string, LocalNotificationManager.NotificationCategory>
	{
	}

	public class ScheduleLocalNotificationCommand : HeroesCommand
	{
		[Inject]
		public int Seconds { private get; set; }
		[Inject]
		public string Text { private get; set; }
		[Inject]
		public LocalNotificationManager.NotificationCategory NotificationCategory { private get; set; }
		[Inject]
		public HeroesLocalNotificationComponent HeroesLocalNotificationComponent { private get; set; }

		/// <summary>
		/// The int, string and category are injected to match the signal's three parameters.
		/// </summary>
		public override void Execute()
		{
			HeroesLocalNotificationComponent.ScheduleLocalNotificationInSeconds(Seconds, Text, NotificationCategory);
		}
	}
}
