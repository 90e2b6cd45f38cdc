/*
 * Registers the push notification types in the injector as cross-context singletons; NimblePush
 * resolves to NimblePushWrapper.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.PushNotifications
{
	public class NotificationsBinder : MvcsContextBinder
	{
		public NotificationsBinder()
		{	
		}

		/// <summary>
		/// Returns a fresh binder on each call, not a shared instance.
		/// </summary>
		public static NotificationsBinder GetInstance()
		{
			return new NotificationsBinder();
		}

		public override void BindInjections(global::strange.extensions.injector.api.IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<PushNotificationService>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimblePush>().To<NimblePushWrapper>().ToSingleton().CrossContext();
            injectionBinder.Bind<NimbleNotificationListener>().To<NimbleNotificationListenerImpl>().ToSingleton().CrossContext();
        }
	}
}
