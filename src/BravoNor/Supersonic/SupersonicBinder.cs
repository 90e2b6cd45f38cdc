/*
 * Registers the ad feature's signals, services, mediators and signal-to-command wiring with the
 * StrangeIoC binders. Platform defines choose the implementations: Windows builds and low-end
 * devices get a null client and fake availability, the editor gets a client that simulates ads
 * with a fake screen, and other builds get the real client and SDK-backed availability. Most
 * bindings are singletons shared across contexts. The parts for the fake ad screen are bound only
 * in the editor, and that check is repeated separately in each of the three bind methods.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.Supersonic;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Supersonic
{
	public class SupersonicBinder : MvcsContextBinder
	
	{
		/// <summary>
		/// Returns a new binder on every call rather than a cached one.
		/// </summary>
		public static SupersonicBinder GetInstance()
		{
			return new SupersonicBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Each signal is bound as a cross-context singleton, so every publisher and listener
			// in any context shares the same instance.
			BindSignals(injectionBinder);
			
			DefineReader defines = BravoNor.Application.DefineReader.GetInstance();
			// Only Android gets a real list of disallowed API levels; other platforms get a null
			// provider. The feature throttle reads this provider to turn ads off on listed Android
			// versions.
			if (defines.IsAndroid())
			{
				injectionBinder.Bind<IDisallowedAndroidApiLevelsProvider>().To<GatsDisallowedAndroidApiLevelsProvider>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<IDisallowedAndroidApiLevelsProvider>().To<NullDisallowedAndroidBuildVersionProvider>().ToSingleton().CrossContext();
			}
			injectionBinder.Bind<ISupersonicFeatureThrottle>().To<SupersonicFeatureThrottle>().ToSingleton().CrossContext();
			
			// Decided once, at bind time. The feature throttle checks the same two conditions
			// again at runtime to switch the feature off.
			bool shouldUseNullSupersonicClient = defines.IsWindows() || LowEndDeviceCheckerFactory.GetFactoryInstance(defines).CreateLowEndDeviceChecker().IsLowEndDevice();
			
			// The pollers and the decider are bound in every branch, so the debug menu can inject
			// the fake poller and toggle its failure simulation in any build.
			injectionBinder.Bind<FakeIncentivizedAdRewardPoller>().ToSingleton().CrossContext();
			injectionBinder.Bind<IncentivizedAdRewardPoller>().ToSingleton().CrossContext();
			injectionBinder.Bind<IncentivizedAdsRewardPollerDecider>().ToSingleton().CrossContext();
			// This branch is tested before the editor check, so the null client wins whenever both
			// conditions hold.
			if (shouldUseNullSupersonicClient)
			{
				injectionBinder.Bind<ISupersonicClient>().To<NullSupersonicClient>().ToSingleton().CrossContext();
				injectionBinder.Bind<IAdAvailabilityProvider>().To<FakeAdAvailabilityProvider>().ToSingleton().CrossContext();
				injectionBinder.Bind<IIncentivizedAdsCredentialsProvider>().To<NullIncentivizedAdsCredentialsProvider>().ToSingleton().CrossContext();
			}
			else if (defines.IsEditor())
			{
				injectionBinder.Bind<ISupersonicClient>().To<UnityEditorSupersonicClient>().ToSingleton().CrossContext();
				injectionBinder.Bind<IAdAvailabilityProvider>().To<FakeAdAvailabilityProvider>().ToSingleton().CrossContext();
				injectionBinder.Bind<IIncentivizedAdsCredentialsProvider>().To<NullIncentivizedAdsCredentialsProvider>().ToSingleton().CrossContext();
			}
			else
			{
				injectionBinder.Bind<ISupersonicClient>().To<HeroesSupersonicClient>().ToSingleton().CrossContext();
				injectionBinder.Bind<IAdAvailabilityProvider>().To<SupersonicAdAvailabilityProvider>().ToSingleton().CrossContext();
				// Credentials come from a platform-specific provider chosen by the Android and iOS
				// defines.
				if (defines.IsAndroid())
				{
					injectionBinder.Bind<IIncentivizedAdsCredentialsProvider>().To<AndroidIncentivizedAdsCredentialsProvider>().ToSingleton().CrossContext();
				}
				if (defines.IsIOS())
				{
					injectionBinder.Bind<IIncentivizedAdsCredentialsProvider>().To<IosIncentivizedAdsCredentialsProvider>().ToSingleton().CrossContext();
				}
			}
			injectionBinder.Bind<IIncentivizedAdsRewardTableProvider>().To<IncentivizedAdsRewardTableProvider>().ToSingleton().CrossContext();
			// These two have no CrossContext call, so unlike the bindings above they are bound
			// only in this context.
			injectionBinder.Bind<IIncentivizedAdsRetryParametersProvider>().To<GatsIncentivizedAdsRetryParametersProvider>().ToSingleton();
			injectionBinder.Bind<IRewardIdProvider>().To<GatsRewardIdProvider>().ToSingleton();
			// There is no ToSingleton here, so each injection gets a new reporter instance.
			injectionBinder.Bind<IEa2VideoAdMetricsReporter>().To<Ea2VideoAdMetricsReporter>();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			mediationBinder.BindView<SupersonicStrangeView>().ToMediator<SupersonicViewMediator>();
			mediationBinder.BindView<AdOverviewScreenView>().ToMediator<AdOverviewScreenMediator>();
			mediationBinder.BindView<VideoAdOfferView>().ToMediator<SupersonicVideoAdOfferMediator>();
			// The fake ad screen is only mediated in the editor, where the editor client
			// dispatches the signal that shows it.
			if (BravoNor.Application.DefineReader.GetInstance().IsEditor())
			{
				mediationBinder.BindView<FakeAdScreenView>().ToMediator<FakeAdScreenMediator>();
			}
		}

		private void BindSignals(IInjectionBinder injectionBinder)
		{
			injectionBinder.Bind<VideoAdOpenedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdStartedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdEndedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdClosedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdsInitializationSucceededSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdsInitializationFailedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdAvailabilityChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdRewardGrantedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AdOverviewScreenOpenedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AdOverviewScreenClosedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<VideoAdErrorSignal>().ToSingleton().CrossContext();

			// Bound only in the editor, where the editor client subscribes to it to learn when the
			// fake ad is dismissed.
			if (BravoNor.Application.DefineReader.GetInstance().IsEditor())
			{
				injectionBinder.Bind<FakeAdScreenClosedSignal>().ToSingleton().CrossContext();
			}
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			commandBinder.Bind<ShowAdOverviewScreenSignal>().To<ShowAdOverviewScreenCommand>();
			if (BravoNor.Application.DefineReader.GetInstance().IsEditor())
			{
				commandBinder.Bind<ShowFakeAdScreenSignal>().To<ShowFakeAdScreenCommand>();
			}

			// Chained commands run in bind order, so the metrics are reported before the sound
			// event is sent.
			commandBinder.Bind<VideoAdOpenedSignal>().To<ReportVideoAdEventForMetricsCommand>().To<DispatchAdOpenedAudioEventCommand>();
			commandBinder.Bind<AdOverviewScreenClosedSignal>().To<ReportVideoAdEventForMetricsCommand>();
			commandBinder.Bind<VideoAdClosedSignal>().To<ReportVideoAdEventForMetricsCommand>().To<DispatchAdClosedAudioEventCommand>();
			// The started event only plays a sound and is not reported to metrics. The
			// reward-granted and overview-opened signals get no commands in this method.
			commandBinder.Bind<VideoAdStartedSignal>().To<DispatchAdStartedAudioEventCommand>();
			commandBinder.Bind<VideoAdEndedSignal>().To<ReportVideoAdEventForMetricsCommand>().To<DispatchAdEndedAudioEventCommand>();
			commandBinder.Bind<VideoAdErrorSignal>().To<ReportVideoAdEventForMetricsCommand>();

		}
	}
}
