/*
 * Registers the networking services with the strange injection binder, almost all as cross-context
 * singletons so every context shares one instance. Two choices depend on build defines read at
 * bind time. Debug builds get the delayed response sender and other builds the immediate one.
 * Time-tracking builds bind TimedHttpFactory as the default HttpFactory and keep UnityHttpFactory
 * under the name RealHttpFactory. PinnedSpkiVerifier is a singleton, so its single cache load and
 * lock serve every request.
 */
using LanroNix.Utilities;
using BravoNor.AutomationServer;
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Multiplayer.Networking;
using BravoNor.Network;
using strange.extensions.injector.api;

namespace BravoNor.NetworkRequest
{
	public class NetworkBinder : MvcsContextBinder
	{
		public static NetworkBinder GetInstance()
		{
			return new NetworkBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{	
			injectionBinder.Bind<WebRequestFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<DateTimeFactory>().To<SystemDateTimeFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<WebRequestProcessor>().To<JsonWebRequestProcessor>().ToSingleton().CrossContext();
			// WebRequestProcessor is bound twice: unnamed to the JSON processor, and under the
			// AuthChecked name to the auth-checked one; injection points choose by name.
			injectionBinder.Bind<WebRequestProcessor>().To<AuthCheckedWebRequestProcessor>().ToName(WebRequestProcessorNamedType.AuthChecked).ToSingleton().CrossContext();
			BindResponseSender(injectionBinder);
			BindHttpFactory(injectionBinder);

			injectionBinder.Bind<PinnedSpkiVerifier>().To<PinnedSpkiVerifier>().ToSingleton().CrossContext();
			injectionBinder.Bind<SpkiHashCacheHolder>().To<SpkiHashCacheHolder>().ToSingleton().CrossContext();
			injectionBinder.Bind<SpkiHashCachePersister>().To<SpkiHashCachePersister>().ToSingleton().CrossContext();
			injectionBinder.Bind<DefaultSpkiHashCacheLoader>().To<DefaultSpkiHashCacheLoader>().ToSingleton().CrossContext();
			injectionBinder.Bind<HeroesNetworkLog>().To<HeroesNetworkLog>().ToSingleton().CrossContext();
			injectionBinder.Bind<HttpResponseDelegateFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<ServerEnvironment>().To<ServerEnvironment>().ToSingleton().CrossContext();

			// Not a singleton, so each injection gets its own detector; WaitForSecondsFactory
			// below is bound the same way.
			injectionBinder.Bind<IReachabilityDetector>().To<UnityReachabilityDetector>().CrossContext();
			injectionBinder.Bind<WifiStatusObserver>().To<WifiStatusObserver>().ToSingleton().CrossContext();
			injectionBinder.Bind<StatusObserver<NimbleBridge_Network.NimbleBridge_Network_Status>>().To<NimbleNetworkStatusObserver>().ToSingleton().CrossContext();
			injectionBinder.Bind<CrashLoggerNetworkStatusUpdater>().ToSingleton().CrossContext();
			injectionBinder.Bind<WaitForSecondsFactory>().To<WaitForSecondsFactory>().CrossContext();
			injectionBinder.Bind<ServerClientClockSyncDetector>().ToSingleton().CrossContext();

			injectionBinder.Bind<NimbleNetwork>().To<NimbleNetworkWrapper>().ToSingleton().CrossContext();
		}

		private void BindResponseSender(IInjectionBinder injectionBinder)
		{
			DefineReader reader = DefineReader.GetInstance();

			// The binding is created first and its concrete type is chosen afterwards from the
			// debug define.
			IInjectionBinding binding = injectionBinder.Bind<HttpResponseSender>().ToSingleton().CrossContext();
			if (reader.IsDebug())
			{
				binding.To<DelayedHttpResponseSender>();
			}
			else
			{
				binding.To<ImmediateHttpResponseSender>();
			}
		}

		private static void BindHttpFactory(IInjectionBinder injectionBinder)
		{
			DefineReader defineReader = DefineReader.GetInstance();

			if (defineReader.IsTimeTrackingEnabled())
			{
				// Bound under a name so the real factory stays injectable beside the timed
				// default.
				injectionBinder.Bind<HttpFactory>().ToName("RealHttpFactory").To<UnityHttpFactory>().ToSingleton().CrossContext();
				injectionBinder.Bind<HttpFactory>().To<TimedHttpFactory>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<HttpFactory>().To<UnityHttpFactory>().ToSingleton().CrossContext();
			}
		}
	}
}
