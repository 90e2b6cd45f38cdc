/*
 * Wires the game-over flow into a StrangeIoC MVCS context by registering its shared objects,
 * signal-to-command mappings and view mediators. GetInstance builds the binder; BindInjections
 * makes the coordinator, reward generators, persister and signals cross-context singletons.
 * BindCommands maps signals to commands, so dispatching a mapped signal runs its command. Many
 * signals are bound in both places, so code that injects one gets the same instance the command
 * binding listens on. BindMediators attaches mediators to two reward views.
 */
using BravoNor.Application;
using strange.extensions.injector.api;
using strange.extensions.command.api;
using strange.extensions.signal.impl;
using BravoNor.Common;
using BravoNor.CopernicusEvents;
using BravoNor.Game;
using BravoNor.DailyBattle;
using BravoNor.Progression;
using BravoNor.Quests;
using strange.extensions.mediation.api;
using BravoNor.PVP;

namespace BravoNor.GameOver
{
	/// <summary>
	/// Carries a callback for when the post-game sync sequence ends.
	/// </summary>
	public class RunPostGameServerInteractionsSignal : Signal<System.Action>
	{
	}
	
	public class GameOverFlowBinder : MvcsContextBinder
	{
		/// <summary>
		/// Each call builds a new binder; the class has no fields, so every instance binds the same
		/// set.
		/// </summary>
		public static MvcsContextBinder GetInstance()
		{
			return new GameOverFlowBinder();
		}

		public override void BindInjections(IInjectionBinder injectionBinder)
		{
			// Every binding is a cross-context singleton, so the game-over screens and coordinator
			// in other contexts share the same instances.
			injectionBinder.Bind<PostPveGameScreenDecider>().ToSingleton().CrossContext();
			
			//Coordination related
			injectionBinder.Bind<GameOverFlowCoordinator>().To<GameOverFlowCoordinatorImpl>().ToSingleton().CrossContext();

			//Reward Generation and Persistence
			injectionBinder.Bind<GameOverRewardsGenerator>().To<ClientGameOverRewardsGenerator>().ToSingleton().CrossContext();
			// The persister is bound behind its base type like the generator, so consumers inject
			// GameOverRewardsPersister and receive the client implementation.
			injectionBinder.Bind<GameOverRewardsPersister>().To<ClientGameOverRewardsPersister>().ToSingleton().CrossContext();
			// These four generators are bound to their own concrete types with no abstraction, so
			// consumers must inject them by the concrete class name.
			injectionBinder.Bind<ClientGameOverFtuePackRewardsGenerator>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClientGameOverEventPointRewardsGenerator>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClientGameOverHeroLevelsRewardsGenerator>().ToSingleton().CrossContext();
			injectionBinder.Bind<ClientGameOverDailyBattleRewardsGenerator>().ToSingleton().CrossContext();
			
			//Signals to interact with GameOverFlowCoordinator
			injectionBinder.Bind<NotifyGameOverFlowCoordinatorExtraScreenShownSignal>().ToSingleton().CrossContext();
			// Neither coordinator-notification signal has a command mapping in this binder, so
			// dispatching one runs nothing from here; only listeners on the shared instance react.
			injectionBinder.Bind<NotifyGameOverFlowCoordinatorExtraScreenClosedSignal>().ToSingleton().CrossContext();
			
			//Signals to actuate the GameOverFlowCoordinator output
			injectionBinder.Bind<PlayNextBattleSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<PlayPveBattleAgainSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ConcedForPlayerSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowGameWonLossScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowPostGameFinalScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowFeatureUnlockToastScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowCardRewardChoiceScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowSingleCardRewardSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<CardRewardingCompleteSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowGameOverRewardsScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowStarRewardsScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowNoMoreSilverRewardsScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RecordCardRewardChoiceSelectionSignal>().ToSingleton().CrossContext();
			// RecordCardRewardChoiceSelectionSignal, RankedPvpStarsEarnedRecordedSignal and
			// KeepTopHudCountsInSyncWithInventorySignal also have no command mapping here, so they
			// act only as shared injectable channels.
			injectionBinder.Bind<RankedPvpStarsEarnedRecordedSignal>().ToSingleton().CrossContext();
			// RewardsCoordinator sits among the signals but is an ordinary singleton object, not a
			// signal, and gets no command mapping.
			injectionBinder.Bind<RewardsCoordinator>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowRewardedPacksSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<KeepTopHudCountsInSyncWithInventorySignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<RunPostGameServerInteractionsSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowPostGameHoldingTankSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<ShowPvpRewardFailureScreenSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<StartNewPvpGameSignal>().ToSingleton().CrossContext();
			injectionBinder.Bind<LoadMenuSoundBankSignal>().ToSingleton().CrossContext();
		}

		public override void BindCommands(ICommandBinder commandBinder)
		{
			// Each signal maps to exactly one command; apart from the sequence binding at the end,
			// the bindings add no sequencing, so a dispatch runs its one command.
			commandBinder.Bind<ShowRewardedPacksSignal>().To<ShowRewardedPacksCommand>();
			commandBinder.Bind<ShowGameWonLossScreenSignal>().To<ShowGameWonLossScreenCommand>();
			// Dismissing the won/lost screen moves the flow on to whatever comes after game over.
			commandBinder.Bind<YouWonLostScreenDismissedSignal>().To<ShowWhatsAfterGameOverScreenFinishesAnimatingCommand>();
			// Once card rewarding completes, the flow goes on to the next post-reward screen.
			commandBinder.Bind<CardRewardingCompleteSignal>().To<ShowWhatsAfterGameOverRewardScreenCommand>();
			commandBinder.Bind<ShowPostGameFinalScreenSignal>().To<ShowPostGameFinalScreenCommand>();
			commandBinder.Bind<ShowFeatureUnlockToastScreenSignal>().To<ShowFeatureUnlockToastScreenCommand>();
			commandBinder.Bind<ShowCardRewardChoiceScreenSignal>().To<ShowCardRewardChoiceScreenCommand>();
			commandBinder.Bind<ShowSingleCardRewardSignal>().To<ShowSingleCardRewardScreenCommand>();
			commandBinder.Bind<ShowStarRewardsScreenSignal>().To<ShowStarRewardsScreenCommand>();
			commandBinder.Bind<ShowGameOverRewardsScreenSignal>().To<ShowGameOverRewardsScreenCommand>();
			commandBinder.Bind<ShowNoMoreSilverRewardsScreenSignal>().To<ShowNoMoreSilverRewardsScreenCommand>();
			commandBinder.Bind<PlayNextBattleSignal>().To<PlayNextBattleCommand>();
			commandBinder.Bind<PlayPveBattleAgainSignal>().To<ReplayPveGameCommand>();
			commandBinder.Bind<StartNewPvpGameSignal>().To<StartNewPvpGameCommand>();
			commandBinder.Bind<ShowPostGameHoldingTankSignal>().To<ShowPostGameHoldingTankCommand>();
			commandBinder.Bind<ShowPvpRewardFailureScreenSignal>().To<ShowPvpRewardFailureScreenCommand>();
			
			// Runs as a sequence, so the sync must finish before the sequence completes and the
			// signal's callback can be used.
			commandBinder.Bind<LoadMenuSoundBankSignal>().To<LoadMenuSoundBankCommand>();
			// Only this mapping in the binder uses InSequence; its signal carries the
			// System.Action callback declared on RunPostGameServerInteractionsSignal.
			commandBinder.Bind<RunPostGameServerInteractionsSignal>().To<SyncAfterGameCommand>().InSequence();
		}

		public override void BindMediators(IMediationBinder mediationBinder)
		{
			// Only these two view types get a mediator from this binder;
			// GameOverCardRewardsPresentationView has no mediation binding here.
			mediationBinder.Bind<GameOverRewardsView>().To<GameOverRewardsViewMediator>();
			mediationBinder.Bind<GameOverPackRewardsView>().To<GameOverPackRewardsViewMediator>();
		}
	}
}
