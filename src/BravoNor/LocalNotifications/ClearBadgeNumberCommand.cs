/*
 * Timed command that tells the injected notification component to clear the app badge number when
 * it executes.
 */
using BravoNor.Application;

namespace BravoNor.LocalNotifications
{
    public class ClearBadgeNumberCommand : TimedCommand
    {
        [Inject] public HeroesLocalNotificationComponent HeroesLocalNotificationComponent { private get; set; }

        protected override void OnExecute()
        {
            HeroesLocalNotificationComponent.ClearBadgeNumber();
        }
    }
}
