/*
 * Builds the app-wide StrangeIoC setup in three parts. BindInjections maps service types to their
 * implementations, BindMediators pairs the build view with its mediator, and BindCommands attaches
 * command chains to lifecycle signals. Most bindings are singletons marked CrossContext, so child
 * contexts share one instance with this context. Platform choices read the DefineReader stored in
 * the instance, which GetInstance fills with the shared static reader. BindCommands instead reads
 * the static reader directly. Two helpers split out the JSON and battery bindings, and each picks
 * an implementation from a DefineReader flag.
 */
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using strange.extensions.command.api;

namespace BravoNor.Application
{
	public class ApplicationBinder : MvcsContextBinder
	{	
		/// <summary>
		/// Decides every platform and feature branch in BindInjections and its helpers. The same
		/// object is also bound as a value, so injectees read the same flags that shaped these
		/// bindings.
		/// </summary>
		private readonly DefineReader Defines;

		/// <summary>
		/// Taking the reader as a parameter lets a subclass that overrides the virtual flags steer
		/// which implementations get bound.
		/// </summary>
		public ApplicationBinder(DefineReader defines)
		{
			Defines = defines;
		}

		/// <summary>
		/// Hides the base GetInstance with new. Each call builds a fresh binder, but they all share
		/// the one lazily created static DefineReader.
		/// </summary>
		public static new ApplicationBinder GetInstance()
		{
			return new ApplicationBinder(DefineReader.GetInstance());
		}

		/// <summary>
		/// A type bound without ToSingleton gets a new instance at each injection. That covers the
		/// stopwatch, the localized string reader, the app version tracker and the Nimble
		/// environment factory. Every other type here is shared within its scope.
		/// </summary>
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<ObjectLifecycleManager>().To<UnityObjectLifecycleManager>().ToSingleton().CrossContext();
			// The lifecycle and error signals are cross-context singletons, so a dispatch in any
			// context reaches the commands and mediators listening in all of them.
			injectionBinder.Bind<AppGainedFocusSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppLostFocusSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppPauseStatusChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AppQuitSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<FatalErrorSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ContextAddedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ContextRemovedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<TeslaManager>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Engine.Utilities.IRoutineRunner>().To<BravoNor.Utilities.RoutineRunner>().ToSingleton().CrossContext();
			// Not CrossContext, so only this context sees this caching runner, unlike the plain
			// routine runner above it.
			injectionBinder.Bind<BravoNor.Utilities.CachingRoutineRunner>().To<BravoNor.Utilities.UnityCachingRoutineRunner>().ToSingleton();
			injectionBinder.Bind<BravoNor.Engine.Utilities.IActionRouter>().To<BravoNor.Common.MainThreadActionRouter>().ToSingleton().CrossContext();
			injectionBinder.Bind<Multiplayer.Networking.CancelableDelayHandler>().To<UnityCancelableDelayHandler>().ToSingleton().CrossContext();
			injectionBinder.Bind<LevelStack>().ToSingleton().CrossContext();
			injectionBinder.Bind<FilePaths>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.FileSystem>().To<BravoNor.Utilities.FileSystemImpl>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Core.Utilities.IFileReader>().To<BravoNor.Utilities.FileReader>().ToSingleton().CrossContext();
			// ToValue binds the existing Defines object itself rather than constructing a new
			// reader.
			injectionBinder.Bind<DefineReader>().ToValue(Defines).CrossContext();
			// The platform provider is built once, right here at binding time, by the factory
			// rather than on first injection.
			injectionBinder.Bind<Multiplayer.Config.PlatformProvider>().ToValue(Common.PlatformProviderFactory.CreatePlatformProvider()).CrossContext();
			// The checker is also built immediately, from a factory chosen with the same Defines
			// flags.
			injectionBinder.Bind<LowEndDeviceChecker>().ToValue(LowEndDeviceCheckerFactory.GetFactoryInstance(Defines).CreateLowEndDeviceChecker()).ToSingleton().CrossContext();
			// The JSON wrapper types depend on the time-tracking flag, so they are bound in a
			// helper.
			BindJsonWrappers(injectionBinder);
			injectionBinder.Bind<BravoNor.Utilities.CsvUtilFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShakeScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<InputNotifierState>().ToSingleton().CrossContext();
			injectionBinder.Bind<Game.StringLoader>().To<Game.ResourceStringLoader>().ToSingleton().CrossContext();
			injectionBinder.Bind<Game.BinaryLoader>().To<Game.ResourceBinaryLoader>().ToSingleton().CrossContext();
			injectionBinder.Bind<Game.StringReaderLoader>().To<Game.StringReaderLocalLoader>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.PlayerPrefsProvider>().To<BravoNor.Utilities.UnityPlayerPrefsProvider>().ToSingleton().CrossContext();
			// The battery monitor depends on the platform flags, so it is bound in a helper.
			BindBatteryLevelMonitor(injectionBinder);
			injectionBinder.Bind<BravoNor.UI.TopHudProvider>().ToSingleton().CrossContext();
			
			//Platform-specific things
			if (Defines.IsAndroid())
			{
				// The checks run in order: Android, then iOS, then Windows, else the editor. The
				// base DefineReader returns true from IsAndroid, so with it this branch is always
				// taken.
				injectionBinder.Bind<NativePlatformBridge>().To<AndroidPlatformBridge>().ToSingleton().CrossContext();
				injectionBinder.Bind<BravoNor.Common.IAndroidApiLevelProvider>().To<Common.AndroidApiLevelProvider>().ToSingleton().CrossContext();
			}
			else if (Defines.IsIOS())
			{
				injectionBinder.Bind<NativePlatformBridge>().To<IOSPlatformBridge>().ToSingleton().CrossContext();
				// Every non-Android branch binds the null API-level provider, so
				// IAndroidApiLevelProvider can be injected on any platform.
				injectionBinder.Bind<BravoNor.Common.IAndroidApiLevelProvider>().To<Common.NullAndroidApiLevelProvider>().ToSingleton().CrossContext();
			}
			else if (Defines.IsWindows())
			{
				injectionBinder.Bind<NativePlatformBridge>().To<StandalonePlatformBridge>().ToSingleton().CrossContext();
				injectionBinder.Bind<BravoNor.Common.IAndroidApiLevelProvider>().To<Common.NullAndroidApiLevelProvider>().ToSingleton().CrossContext();
			}
			else
			{
				// The fallback whenever none of the three platform flags is set.
				injectionBinder.Bind<NativePlatformBridge>().To<EditorPlatformBridge>().ToSingleton().CrossContext();
				injectionBinder.Bind<BravoNor.Common.IAndroidApiLevelProvider>().To<Common.NullAndroidApiLevelProvider>().ToSingleton().CrossContext();
			}
			
			// Two separate LocalizationMapper singletons exist: this unnamed default, and one
			// bound under the EnglishCheatsOnly name. An injection point asks for the named one by
			// passing that name to Inject.
			injectionBinder.Bind<BravoNor.Utilities.LocalizationMapper>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.LocalizationMapper>().ToName(BravoNor.Utilities.LocalizationMapperType.EnglishCheatsOnly).ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.Localization.IDetectedLocaleSanitizer>().To<BravoNor.Common.Localization.DetectedLocaleSanitizer>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.LocaleProvider>().To<BravoNor.Common.PlatformLocaleProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.Localization.ILanguageQuerier>().To<BravoNor.Common.Localization.SystemLanguageQuerier>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.ILanguageCodeCorrector>().To<BravoNor.Utilities.LanguageCodeCorrector>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.LanguageSupporter>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.LocalizedFontProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.StringFormatter>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.InlineTextTagMapper>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.InlineTextTagConverter>().ToSingleton().CrossContext();
			
			// No ToSingleton here, so each injection gets its own
			// AssetBundleLocalizedStringReader.
			injectionBinder.Bind<BravoNor.Utilities.LocalizedStringReader>().To<BravoNor.Utilities.AssetBundleLocalizedStringReader>().CrossContext();

			// Neither singleton nor CrossContext: each injection in this context gets a fresh
			// stopwatch.
			injectionBinder.Bind<BravoNor.Utilities.Stopwatch>().To<Utilities.Stopwatch>();
			injectionBinder.Bind<BravoNor.Common.TimeProvider>().To<BravoNor.Common.UnityTimeProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.TimerFactory>().To<BravoNor.Utilities.UtcTimerFactory>().ToSingleton().CrossContext();

			// A singleton limited to this context, so other contexts do not share this random
			// generator's state.
			injectionBinder.Bind<BravoNor.Core.Utilities.MtRandom>().ToSingleton();
			injectionBinder.Bind<BravoNor.Engine.GuidGenerator>().ToSingleton().CrossContext();

			injectionBinder.Bind<BravoNor.Common.SessionInfoProvider>().To<BravoNor.Common.HeroesSessionInfoProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.SystemInfoProvider>().To<BravoNor.Common.UnitySystemInfoProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Multiplayer.Config.BuildInfoProvider>().To<BravoNor.Common.UnityBuildInfoProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Common.UniqueDeviceIdentifierProvider>().To<BravoNor.Common.UnityUniqueDeviceIdentifierProvider>().ToSingleton().CrossContext();
			injectionBinder.Bind<BravoNor.Utilities.DeviceInfoProvider>().To<BravoNor.Utilities.UnityDeviceInfoProvider>().ToSingleton().CrossContext();

			// Bound to its own type without ToSingleton, so every injection creates a new tracker.
			injectionBinder.Bind<AppVersionTracker>().To<AppVersionTracker>().CrossContext();

			// This factory is neither shared nor cross-context.
			injectionBinder.Bind<HeroesNimbleApplicationEnvironmentFactory>().To<HeroesNimbleApplicationEnvironmentFactoryImpl>();
			injectionBinder.Bind<NimbleTelemetry>().To<NimbleTelemetryWrapper>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.NimbleCustomEventLoggerInterface>().To<Common.NimbleCustomEventLogger>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.NimbleSynergyEnvironment>().To<Common.NimbleSynergyEnvironmentWrapper>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.GatsAvailableSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.GatsFactory>().To<Common.GatsFactory>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.GatsClientInterface>().To<Common.HeroesGatsClient>().ToSingleton().CrossContext();
			injectionBinder.Bind<Game.GatsKeyProvider>().To<Game.GatsKeyProviderComponent>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.GatsThrottle>().ToSingleton().CrossContext();
			injectionBinder.Bind<Cheats.OverridableThrottle>().ToSingleton().CrossContext();
			// Consumers of IThrottleProvider get ThrottleDecider. The Gats throttle and the
			// overridable cheat throttle are bound next to it as separate singletons.
			injectionBinder.Bind<LanroNix.Copernicus.IThrottleProvider>().To<Common.ThrottleDecider>().ToSingleton().CrossContext();
			injectionBinder.Bind<ICustomErrorLogDataAggregator>().To<CustomErrorLogDataAggregator>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.GatsInitializer>().ToSingleton().CrossContext();

			injectionBinder.Bind<Crashlytics.CrashReportEnhancer>().To<Crashlytics.CrashlyticsReportEnhancer>().ToSingleton().CrossContext();
			injectionBinder.Bind<Common.SlackCrashPoster>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// When time tracking is on, the timed automation-server variants stand in under the same
		/// abstract types, so consumers inject the same types either way. Otherwise each type is
		/// bound to itself.
		/// </summary>
		private void BindJsonWrappers(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			if (Defines.IsTimeTrackingEnabled())
			{
				injectionBinder.Bind<Core.Serialization.JsonWrapper>().To<AutomationServer.TimedJsonWrapper>().ToSingleton().CrossContext();
				injectionBinder.Bind<Engine.Data.JsonClassDeserializationWrapper>().To<AutomationServer.TimedJsonClassSerializationWrapper>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<Core.Serialization.JsonWrapper>().ToSingleton().CrossContext();
				injectionBinder.Bind<Engine.Data.JsonClassDeserializationWrapper>().ToSingleton().CrossContext();
			}
		}

		/// <summary>
		/// The order is Android, then iOS, else the editor monitor. Windows builds therefore also
		/// get EditorBatteryLevelMonitor.
		/// </summary>
		private void BindBatteryLevelMonitor(strange.extensions.injector.api.IInjectionBinder injectionBinder)
		{
			if (Defines.IsAndroid())
			{
				injectionBinder.Bind<BravoNor.Utilities.IBatteryLevelMonitor>().To<BravoNor.Utilities.AndroidBatteryLevelMonitor>().ToSingleton().CrossContext();
			}
			else if (Defines.IsIOS())
			{
				injectionBinder.Bind<BravoNor.Utilities.IBatteryLevelMonitor>().To<BravoNor.Utilities.IosBatteryLevelMonitor>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<BravoNor.Utilities.IBatteryLevelMonitor>().To<BravoNor.Utilities.EditorBatteryLevelMonitor>().ToSingleton().CrossContext();
			}
		}

		/// <summary>
		/// Only the landing screen's build view gets a mediator from this binder.
		/// </summary>
		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.Bind<LandingScreen.BuildView>().To<LandingScreen.BuildViewMediator>();
		}
		
		/// <summary>
		/// When several commands are chained with To on one signal, a single dispatch runs all of
		/// them in the listed order.
		/// </summary>
		public override void BindCommands(ICommandBinder commandBinder)
		{
			// This reads the static shared reader, not the Defines field. A reader passed to the
			// constructor therefore does not affect which minimize command is chosen.
			DefineReader definereader = DefineReader.GetInstance();
			// Gaining focus sends a session-start event, then updates the funnel and UI-behavior
			// tracking.
			commandBinder.Bind<AppGainedFocusSignal>().To<BravoNor.CopernicusEvents.SendCopernicusSessionStartFromAppFocusCommand>()
				.To<Progression.FunnelHandleFocusGainedCommand>()
				.To<CopernicusEvents.UIBehaviorHandleFocusGainedCommand>();
			commandBinder.Bind<AppLostFocusSignal>().To<Progression.FunnelHandleFocusLostCommand>()
				.To<CopernicusEvents.UIBehaviorHandleFocusLostCommand>();
			// On quit, the command order is the crash-reporting shutdown, the quit signal
			// dispatch, the application-quit handling, and finally Nimble lifecycle teardown.
			commandBinder.Bind<AppQuitSignal>().To<Crashlytics.CrashlyticsAppIsShuttingDownCommand>().To<Game.DispatchSignalCommand<CopernicusEvents.CopernicusAppQuitSignal>>()
				.To<IxlaRia.OnApplicationQuitCommand>()
                .To<DeInitializeNimbleLifeCycleCommand>();

			// IsWindows is called with includeEditor set to true, which the base reader ignores.
			if (definereader.IsWindows(true))
			{
				// On Windows the minimize signal closes the PC app instead of minimizing.
				commandBinder.Bind<BravoNor.Common.MinimizeAndroidAppSignal>().To<BravoNor.Common.ClosePCAppCommand>();
			}
			else
			{
				commandBinder.Bind<BravoNor.Common.MinimizeAndroidAppSignal>().To<BravoNor.Common.MinimizeAndroidAppCommand>();
			}

			commandBinder.Bind<BravoNor.PC.PCCrashReportingSignal>().To<BravoNor.PC.PCCrashReportingCommand>();
		}
	}
}
