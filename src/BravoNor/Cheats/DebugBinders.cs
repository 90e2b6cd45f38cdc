/*
 * Chooses, from the build's defines, which dependency-injection, command and mediator bindings the
 * application context installs for the debug menu. GetInstance returns one binder, and the context
 * then calls its Bind overrides to register types with the injector, command and mediation
 * binders. The cheat binder registers configs, models, signals, per-area entry-set builders and
 * scope commands. The other binder registers only a config and a menu model, so shared code can
 * depend on DebugConfig and DebugMenuModel in either build. Cross-context bindings resolve to one
 * shared instance across contexts.
 */
using BravoNor.Application;
using BravoNor.Common;
using BravoNor.DailyBattle;
using BravoNor.Inbox;
using BravoNor.Inventory;
using BravoNor.LocalDataStore;
using BravoNor.Network;
using BravoNor.PVE;
using BravoNor.PVP;
using BravoNor.ScheduledEvents;
using BravoNor.Supersonic;
using BravoNor.UI;
using BravoNor.Utilities;
using BravoNor.Cheats.Automation;
using BravoNor.AutomationServer;
using BravoNor.Game;
using BravoNor.Identity;
using BravoNor.Engine.Utilities;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace BravoNor.Cheats
{
	/// <summary>
	/// Picks the binder once from the build defines; the non-cheat binder only supplies a config
	/// and an empty menu model.
	/// </summary>
	public class DebugBinder
	{
		/// <summary>
		/// Reads the cheats flag and returns a new binder instance on each call; nothing is cached
		/// here.
		/// </summary>
		public static MvcsContextBinder GetInstance(DefineReader defineReader)
		{
			// The cast to the base type gives both branches of the conditional a common type,
			// since neither binder class converts to the other.
			return defineReader.IsCheatsEnabled() ? (MvcsContextBinder)new CheatsBinder() : new NoCheatsBinder();
		}
	}

	/// <summary>
	/// Overrides only BindInjections, so command and mediator binding is left to MvcsContextBinder.
	/// </summary>
	public class NoCheatsBinder : MvcsContextBinder
	{
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// DebugMenuModel is bound in both binders so code injecting it works in either build.
			injectionBinder.Bind<DebugConfig>().To<NoCheatsConfig>().ToSingleton().CrossContext();
			injectionBinder.Bind<DebugMenuModel>().ToSingleton().CrossContext();
		}
	}

	public class CheatsBinder : MvcsContextBinder
	{
		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Both binders bind the same abstract DebugConfig, so consumers inject DebugConfig and
			// receive CheatsConfig only in cheat builds.
			injectionBinder.Bind<DebugConfig>().To<CheatsConfig>().ToSingleton().CrossContext();

			injectionBinder.Bind<CheatsModel>().ToSingleton().CrossContext();
			// The entry signals are cross-context singletons, so a dispatch from any context
			// reaches listeners registered in another, including the command chain bound to
			// RequestDebugEntriesSignal below.
			injectionBinder.Bind<RequestDebugEntriesSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<DebugEntryHasChangedSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<AddDebugEntriesSignal>().ToSingleton().CrossContext();
			// These builders are not cross-context, so only this context can inject them.
			injectionBinder.Bind<UserDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PveMenuDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PerformanceDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<ScheduledEventsDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<DailyBattleDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<QuestDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<LoggingDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<FacebookDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<AssetBundleDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<DraperDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<MetagameDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<PurchasingDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<CheatExceptionThrowerDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<SocialDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<NarrativeDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<CrazyDaveDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<SupersonicDebugEntrySetBuilder>().ToSingleton();
			injectionBinder.Bind<UIDebugEntrySetBuilder>().ToSingleton();
			// From here the bindings are cross-context again: InventoryDebugEntrySetBuilder and
			// the three builders after it are visible to other contexts, unlike the builders
			// above.
			injectionBinder.Bind<ForceInitializeCheatsMenuSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ScreenLoaderInfoDebugViewController>().ToSingleton().CrossContext();
			injectionBinder.Bind<DebugMenuModel>().ToSingleton().CrossContext();
			injectionBinder.Bind<PickNextCardDebugEntrySetSorter>().ToSingleton().CrossContext();
			injectionBinder.Bind<InventoryDebugEntrySetBuilder>().ToSingleton().CrossContext();
			injectionBinder.Bind<GatsDebugEntrySetBuilder>().ToSingleton().CrossContext();
			injectionBinder.Bind<NetworkDebugEntrySetBuilder>().ToSingleton().CrossContext();
			injectionBinder.Bind<InboxDebugEntrySetBuilder>().ToSingleton().CrossContext();
			// Consumers inject the DebugCanvasProvider type and receive the Unity-backed
			// implementation as one shared instance.
			injectionBinder.Bind<DebugCanvasProvider>().To<UnityDebugCanvasProvider>().ToSingleton().CrossContext();
		}

		/// <summary>
		/// Maps signals to commands, so dispatching a signal runs its bound command with its
		/// dependencies injected.
		/// </summary>
		public override void BindCommands(ICommandBinder commandBinder)
		{
			commandBinder.Bind<ShowDebugPVESignal>().To<ShowDebugPVECommand>();
			commandBinder.Bind<PlayAutomatedGameSignal>().To<PlayAutomatedGameCommand>();
			commandBinder.Bind<StartAutomatedGameSignal>().To<ShowAutomatedGameCommand>();
			commandBinder.Bind<ShowPerformanceMetricsSignal>().To<ShowPerformanceMetricsCommand>();
			commandBinder.Bind<HidePerformanceMetricsSignal>().To<HidePerformanceMetricsCommand>();

			// Each reset has its own signal, so a caller triggers exactly the one command bound to
			// it rather than a combined reset.
			commandBinder.Bind<ClearPlayerProgressSignal>().To<ClearPlayerProgressCommand>();
			commandBinder.Bind<ClearProgressionNodeProgressSignal>().To<ClearProgressionNodeProgressCommand>();
			commandBinder.Bind<ClearLocalDataSignal>().To<ClearLocalDataCommand>();
			commandBinder.Bind<ResetCurrentUserSignal>().To<ResetCurrentUserCommand>();

			commandBinder.Bind<StartTestGameAgainstRecipeDeckSignal>().To<StartTestGameAgainstRecipeDeckCommand>();

			// Debug entry signal.
			commandBinder.Bind<RequestDebugEntriesSignal>()
				.To<UserDebugScopeCommand>()
				.To<InventoryDebugScopeCommand>()
				.To<AddFeatureToggleDebugScopeCommand>()
				.To<PveMenuDebugScopeCommand>()
				.To<PerformanceDebugScopeCommand>()
				.To<ScheduledEventsDebugScopeCommand>()
				.To<DailyBattleDebugScopeCommand>()
				.To<PvpDebugScopeCommand>()
				.To<MetagameDebugScopeCommand>()
				.To<DraperDebugScopeCommand>()
				.To<PurchasingDebugScopeCommand>()
				.To<QuestDebugScopeCommand>()
				.To<LoggingDebugScopeCommand>()
				.To<FacebookDebugScopeCommand>()
				.To<AssetBundleDebugScopeCommand>()
				.To<SocialDebugScopeCommand>()
				.To<CheatExceptionThrowerDebugScopeCommand>()
				.To<NarrativeDebugScopeCommand>()
				.To<CrazyDaveDebugScopeCommand>()
				.To<SupersonicDebugScopeCommand>()
				.To<UIDebugScopeCommand>()
				.To<GatsDebugScopeCommand>()
				.To<InboxDebugScopeCommand>()
				.To<NetworkDebugScopeCommand>()
				;
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			// When a view of either type is registered with the mediation system, the paired
			// mediator is created for it; views of other types get no mediator from this binder.
			mediationBinder.Bind<DebugMenuComponent>().To<DebugMenuMediator>();
			mediationBinder.Bind<DebugProgressionMapView>().To<DebugProgressionMapMediator>();
		}
	}
}
