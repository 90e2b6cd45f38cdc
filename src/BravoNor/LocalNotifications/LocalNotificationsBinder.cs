/*
 * Registers the local-notification services with the injection container as singletons shared
 * across contexts. It also ties ScheduleLocalNotificationSignal to the command that carries it
 * out. GetInstance builds a fresh binder on every call.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using BravoNor.Common;

namespace BravoNor.LocalNotifications
{
    public class LocalNotificationsBinder : MvcsContextBinder
    {
        public static LocalNotificationsBinder GetInstance()
        {
            return new LocalNotificationsBinder();
        }

        public override void BindInjections(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ScheduleLocalNotificationSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<JsonLocalNotificationsConfigDataService>().ToSingleton().CrossContext();
            // Requests for LocalNotificationBuilder receive the single
            // CompositeLocalNotificationBuilder instance, while each concrete builder is also
            // bound under its own type.
            injectionBinder.Bind<LocalNotificationBuilder>().To<CompositeLocalNotificationBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<PackNotificationsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<QuestNotificationsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<ProgressionNotificationsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<InitialInstallNotificationsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<ScheduledEventNotificationsBuilder>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalNotificationOrganizer>().ToSingleton().CrossContext();
            injectionBinder.Bind<LocalNoteSquelcher>().ToSingleton().CrossContext();
        }

        public override void BindCommands(ICommandBinder commandBinder)
        {
            // Each dispatch of the signal runs ScheduleLocalNotificationCommand, whose injected
            // seconds, text and category come from the dispatched values.
            commandBinder.Bind<ScheduleLocalNotificationSignal>().To<ScheduleLocalNotificationCommand>();
        }
    }
}
