/*
 * Registers the daily-battle feature with the dependency-injection context. It binds services,
 * models, signals and timers for injection, pairs two views with their mediators, and maps four
 * signals to the commands they trigger.
 */
using BravoNor.Application;
using BravoNor.DailyBattle;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;
using CommandSignal = strange.extensions.command.api.ICommandBinder;

namespace BravoNor.DailyBattle
{
  public class DailyBattleBinder : MvcsContextBinder
  {
    /// <summary>
    /// Each call returns a fresh binder; no instance is cached.
    /// </summary>
    public static DailyBattleBinder GetInstance()
    {
      return new DailyBattleBinder();
    }

    public override void BindInjections(IInjectionBinder injectionBinder)
    {
      // This is bound to its own type without ToSingleton, so each injection gets a new instance.
      // The other bindings below are shared singletons.
      injectionBinder.Bind<DailyBattleRewardsComponentDataFactory>().To<DailyBattleRewardsComponentDataFactory>();

      // CrossContext makes each of these singletons one instance shared with other contexts, so
      // the config cache and the snapshot model are not duplicated.
      injectionBinder.Bind<DailyBattleConfigDataReaderService>().ToSingleton().CrossContext();
      injectionBinder.Bind<DailyBattleConfigDataService>().ToSingleton().CrossContext();

      injectionBinder.Bind<DailyBattleUtility>().ToSingleton().CrossContext();
      injectionBinder.Bind<DailyBattleProgressUtility>().ToSingleton().CrossContext();

      injectionBinder.Bind<DailyBattleSnapshotModel>().ToSingleton().CrossContext();
      injectionBinder.Bind<DailyBattleDayChangedSignal>().ToSingleton().CrossContext();
      injectionBinder.Bind<DailyBattleDayChangeDetector>().ToSingleton().CrossContext();

      injectionBinder.Bind<DailyBattleRetryTimer>().ToSingleton().CrossContext();
      injectionBinder.Bind<DailyBattleRetryTimerStatusChangedSignal>().ToSingleton().CrossContext();
      // These two signals are bound here as injectable singletons and are also mapped to commands
      // in BindCommands. Dispatching the injected instance therefore runs the mapped command.
      injectionBinder.Bind<SkipDailyBattleRetryTimerWithAdSignal>().ToSingleton().CrossContext();
      injectionBinder.Bind<SetDailyBattleCompleteSignal>().ToSingleton().CrossContext();

      injectionBinder.Bind<DailyBattleScreenViewDataFactory>().ToSingleton().CrossContext();

      injectionBinder.Bind<SkipDailyBattleRetryTimerAdEventListener>().ToSingleton().CrossContext();
    }

    public override void BindMediators(IMediationBinder mediationBinder)
    {
      // Each view instance of these types gets its own mediator when it is created in the context.
      mediationBinder.BindView<LandingScreenDailyBattleView>().ToMediator<LandingScreenDailyBattleMediator>();
      mediationBinder.BindView<DailyBattleScreenView>().ToMediator<DailyBattleScreenMediator>();
    }

    public override void BindCommands(CommandSignal commandBinder)
    {
      commandBinder.Bind<ShowDailyBattleScreenSignal>().To<ShowDailyBattleScreenCommand>();
      commandBinder.Bind<StartDailyBattleNodeSignal>().To<StartDailyBattleNodeCommand>();
      commandBinder.Bind<SkipDailyBattleRetryTimerWithAdSignal>().To<SkipDailyBattleRetryTimerWithAdCommand>();
      commandBinder.Bind<SetDailyBattleCompleteSignal>().To<SetDailyBattleCompleteCommand>();
    }
  }
}
