/*
 * Registers the history-processing types with the StrangeIoC injector. These are the processor,
 * its model, the history filter and finder, the record executor, the named executable factories,
 * each record processor, and the game-event processors, triggers and dismissers. Types bound with
 * ToSingleton give every injection point the same instance, so state such as the model's cursor
 * and processed list is shared by all users. Types bound only to themselves with To get a fresh
 * instance on each request; this is how the per-event processors, triggers and dismissers handed
 * out by their singleton factories are bound.
 */
using BravoNor.Application;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
    public static class HistoryProcessorBinder
    {
        public static void AddBindings(IInjectionBinder binder)
        {
            // AddBindings is the class's only public entry point and runs all five helpers against
            // the same binder.
            AddExecutorBindings(binder);
            AddRecordProcessorBindings(binder);
            AddGameEventDismisserBindings(binder);
            AddGameEventTriggerBindings(binder);
            AddGameEventRecordProcessorBindings(binder);
        }

        private static void AddExecutorBindings(IInjectionBinder binder)
        {
            // A single model instance is shared, so HistoryProcessor and any other class that
            // injects the model see the same cursor, processed list and pause state.
            binder.Bind<HistoryProcessorModel>().ToSingleton();
            binder.Bind<HistoryProcessor>().ToSingleton();
            binder.Bind<HistoryCreatedCardFinder>().ToSingleton();
            binder.Bind<HistoryFilter>().ToSingleton();
            // Requests for RecordExecutor, such as HistoryProcessor's SignalRecordExecutor
            // property, all receive the one SignalRecordRouter instance.
            binder.Bind<RecordExecutor>().To<SignalRecordRouter>().ToSingleton();
            // The two factory bindings share a type and are told apart only by name. An injection
            // point must give ExecutableFactoryKeys.Main or ExecutableFactoryKeys.Delay to choose
            // one, and each name holds its own singleton.
            binder.Bind<ExecutableFactory>().ToName(ExecutableFactoryKeys.Main).To<RecordExecutableFactory>().ToSingleton();
            binder.Bind<ExecutableFactory>().ToName(ExecutableFactoryKeys.Delay).To<DelayExecutableFactory>().ToSingleton();
        }

        private static void AddRecordProcessorBindings(IInjectionBinder binder)
        {
            // Each record processor is a singleton, so any state it keeps lasts across records and
            // is shared by every class that injects it.
            binder.Bind<RecordDelayProcessor>().ToSingleton();
            binder.Bind<PhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<LaneCombatStartRecordProcessor>().ToSingleton();
            binder.Bind<LaneCombatEndRecordProcessor>().ToSingleton();
            binder.Bind<ChargeBlockMeterRecordProcessor>().ToSingleton();
            binder.Bind<DamageRecordProcessor>().ToSingleton();
            binder.Bind<BlockRecordProcessor>().ToSingleton();
            binder.Bind<PlaySuperblockRecordProcessor>().ToSingleton();
            binder.Bind<KeepSuperblockRecordProcessor>().ToSingleton();
            binder.Bind<CardMoveRecordProcessor>().ToSingleton();
            binder.Bind<PlayCardRecordProcessor>().ToSingleton();
            binder.Bind<PlayOneTimeEffectRecordProcessor>().ToSingleton();
            binder.Bind<BuffRecordProcessor>().ToSingleton();
            binder.Bind<DrawCardRecordProcessor>().ToSingleton();
            binder.Bind<DrawSuperpowerRecordProcessor>().ToSingleton();
            binder.Bind<DiscardFromPlayRecordProcessor>().ToSingleton();
            binder.Bind<GameOverRecordProcessor>().ToSingleton();
            binder.Bind<TriggeredAbilityStartRecordProcessor>().ToSingleton();
            binder.Bind<RedirectAbilityStartRecordProcessor>().ToSingleton();
            binder.Bind<CreateLaneRecordProcessor>().ToSingleton();
            binder.Bind<StartGameRecordProcessor>().ToSingleton();
            binder.Bind<GainSunRecordProcessor>().ToSingleton();
            binder.Bind<HealRecordProcessor>().ToSingleton();
            binder.Bind<RevealRecordProcessor>().ToSingleton();
            binder.Bind<ReturnToHandFromPlayRecordProcessor>().ToSingleton();
            binder.Bind<CardResetRecordProcessor>().ToSingleton();
            binder.Bind<TurnStartRecordProcessor>().ToSingleton();
            binder.Bind<MulliganCardRecordProcessor>().ToSingleton();
            binder.Bind<EndMulliganRecordProcessor>().ToSingleton();
            binder.Bind<AbilityGrantedRecordProcessor>().ToSingleton();
            binder.Bind<AbilityRemovedRecordProcessor>().ToSingleton();
            binder.Bind<SunBrainRecordProcessor>().ToSingleton();
            binder.Bind<UnslowedRecordProcessor>().ToSingleton();
            binder.Bind<ModifySunCostRecordProcessor>().ToSingleton();
            binder.Bind<MinHealthBlockRecordProcessor>().ToSingleton();
            binder.Bind<ConcedeRecordProcessor>().ToSingleton();
            binder.Bind<MainPhaseTurnTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<TurnTimerEndRecordProcessor>().ToSingleton();
            binder.Bind<MulliganTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<InterruptTimerStartRecordProcessor>().ToSingleton();
            binder.Bind<PlayerPhaseEndRecordProcessor>().ToSingleton();
            binder.Bind<SuperBlockPhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<CombatPhaseStartRecordProcessor>().ToSingleton();
            binder.Bind<RevealPhaseEndRecordProcessor>().ToSingleton();
            binder.Bind<PlayEnvironmentRecordProcessor>().ToSingleton();
            binder.Bind<ExtraAttackRecordProcessor>().ToSingleton();
            binder.Bind<FrenzyAttackRecordProcessor>().ToSingleton();
            binder.Bind<ExtraAttackCancelledRecordProcessor>().ToSingleton();
            binder.Bind<SetStatRecordProcessor>().ToSingleton();
        }

        private static void AddGameEventRecordProcessorBindings(IInjectionBinder binder)
        {
            binder.Bind<GameEventRecordProcessorFactoryMap>().ToSingleton();
            // The same class is bound under two names, giving separate pre-animation and
            // post-animation instances that do not share state.
            binder.Bind<GameEventRecordProcessor>().ToName(GameEventRecordProcessorKeys.PreAnimation).ToSingleton();
            binder.Bind<GameEventRecordProcessor>().ToName(GameEventRecordProcessorKeys.PostAnimation).ToSingleton();
            // Binding a type to itself without ToSingleton makes the injector build a new instance
            // on every request, so each processor obtained this way starts with its own state.
            binder.Bind<FTUEMessageRecordProcessor>().To<FTUEMessageRecordProcessor>();
            // Factories in this method are singletons; the processor types bound next to them are
            // not.
            binder.Bind<FTUEMessageRecordProcessorFactory>().ToSingleton();
            binder.Bind<FTUEMessageViewFactory>().ToSingleton();
            binder.Bind<DragCardToLaneTutorialRecordProcessor>().To<DragCardToLaneTutorialRecordProcessor>();
            binder.Bind<DragCardToLaneTutorialRecordProcessorFactory>().ToSingleton();
            binder.Bind<CombatTutorialRecordProcessor>().To<CombatTutorialRecordProcessor>();
            binder.Bind<CombatTutorialRecordProcessorFactory>().ToSingleton();
            binder.Bind<ScrimEventRecordProcessor>().To<ScrimEventRecordProcessor>();
            binder.Bind<ScrimEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<CutsceneEventRecordProcessor>().To<CutsceneEventRecordProcessor>();
            binder.Bind<CutsceneEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<PointerEventRecordProcessor>().To<PointerEventRecordProcessor>();
            binder.Bind<PointerEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<TelemetryEventRecordProcessor>().To<TelemetryEventRecordProcessor>();
            binder.Bind<TelemetryEventRecordProcessorFactory>().ToSingleton();
            binder.Bind<EnableSurprisePhaseRecordProcessor>().To<EnableSurprisePhaseRecordProcessor>();
            binder.Bind<EnableSurprisePhaseRecordProcessorFactory>().ToSingleton();
            binder.Bind<HeroIntroductionRecordProcessor>().To<HeroIntroductionRecordProcessor>();
            binder.Bind<HeroIntroductionRecordProcessorFactory>().ToSingleton();
            binder.Bind<SuggestedActionRecordProcessor>().To<SuggestedActionRecordProcessor>();
            binder.Bind<SuggestedActionRecordProcessorFactory>().ToSingleton();
            binder.Bind<DrawCardCalloutRecordProcessorFactory>().ToSingleton();
            binder.Bind<DrawCardCalloutRecordProcessor>().To<DrawCardCalloutRecordProcessor>();
        }

        private static void AddGameEventTriggerBindings(IInjectionBinder binder)
        {
            // The trigger factory is shared, while each trigger type below is built fresh on every
            // request, so separate triggers never share an instance.
            binder.Bind<GameEventTriggerFactory>().ToSingleton();
            binder.Bind<CardPlayedTrigger>().To<CardPlayedTrigger>();
            binder.Bind<TurnEventTrigger>().To<TurnEventTrigger>();
            binder.Bind<FirstBlockTrigger>().To<FirstBlockTrigger>();
            binder.Bind<PlayedAllCardsTrigger>().To<PlayedAllCardsTrigger>();
            binder.Bind<BeforeCombatWithBlockTrigger>().To<BeforeCombatWithBlockTrigger>();
            binder.Bind<AllInstancesOfRecordTrigger>().To<AllInstancesOfRecordTrigger>();
            binder.Bind<DrawSpecificCardTrigger>().To<DrawSpecificCardTrigger>();
            binder.Bind<AllInstancesOfPlayCardTrigger>().To<AllInstancesOfPlayCardTrigger>();
        }

        private static void AddGameEventDismisserBindings(IInjectionBinder binder)
        {
            // As with triggers, the dismisser factory is shared and each dismisser type is built
            // anew per request.
            binder.Bind<GameEventDismisserFactory>().ToSingleton();
            binder.Bind<TapScreenDismisser>().To<TapScreenDismisser>();
            binder.Bind<WaitForSecondsDismisser>().To<WaitForSecondsDismisser>();
            binder.Bind<PlayNextCardDismisser>().To<PlayNextCardDismisser>();
            binder.Bind<TapFightButtonDismisser>().To<TapFightButtonDismisser>();
        }
    }
}
