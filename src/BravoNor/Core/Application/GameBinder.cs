using BravoNor.Core.AI;
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Core.Utilities;
using System;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using strange.extensions.injector.api;

namespace BravoNor.Core.Application
{
	/// <summary>
	/// What a game's rules take from outside the game: the card data and the card entities.
	/// </summary>
	public class ExternalBindings
	{
		public CardDataProvider CardDataProvider;
		public CardDatabase CardDatabase;
	}

	/// <summary>
	/// Settings of one game's rules; the seed starts the game's random numbers.
	/// </summary>
	public class SystemBindingConfig
	{
		public ulong RngSeed;
	}

	/// <summary>
	/// Binds the rules engine of one game into an injector: its state (entities, effect queue,
	/// history, random numbers), the helpers the systems use, and every effect system, each
	/// registered with the effect router in the order it must see the effects.
	/// </summary>
	public static class GameBinder
	{
		public static void AddConfiguredBindings(IInjector injector, ExternalBindings externals, SystemBindingConfig config)
		{
			IInjectionBinder binder = injector.binder;
			binder.Bind<IInjector>().ToValue(injector);
			binder.Bind<CardDataProvider>().ToValue(externals.CardDataProvider);
			binder.Bind<CardDatabase>().ToValue(externals.CardDatabase);
			binder.Bind<MtRandom>().ToValue(new MtRandom(config.RngSeed));

			BindGameState(binder);
			BindHelpers(binder);
			BindAi(binder);
			BindSystems(binder);
		}

		/// <summary>
		/// A node may turn the surprise phase off; the turn's phases are made without it then.
		/// </summary>
		public static void AddTurnStructure(IInjector injector, bool disableSurprisePhase)
		{
			injector.binder.GetInstance<TurnEffectsFactory>().SurprisePhaseEnabled = !disableSurprisePhase;
		}

		private static void BindGameState(IInjectionBinder binder)
		{
			binder.Bind<InstanceManager>().ToSingleton();
			binder.Bind<EntityModel>().ToSingleton();
			binder.Bind<EntityFinder>().ToSingleton();
			binder.Bind<History>().ToSingleton();
			binder.Bind<EffectCollection>().To<EffectQueue>().ToSingleton();
			binder.Bind<EffectRouter>().ToSingleton();
			binder.Bind<EffectCollectionProcessor>().ToSingleton();
			binder.Bind<TriggeredEffectCollection>().ToSingleton();
			binder.Bind<SuperBlockEffectCollection>().ToSingleton();
			binder.Bind<GameFacade>().ToSingleton();
			binder.Bind<GameStateDataFactory>().ToSingleton();
		}

		private static void BindHelpers(IInjectionBinder binder)
		{
			binder.Bind<PlayerFactory>().ToSingleton();
			binder.Bind<PlayerBuilder>().To<PlayerBuilder>();
			binder.Bind<PlayerInitializer>().ToSingleton();
			binder.Bind<PlayerInitializationDataFactory>().ToSingleton();
			binder.Bind<DeckInitializer>().ToSingleton();
			binder.Bind<SuperpowerInitializer>().ToSingleton();
			binder.Bind<BoardAbilityInitializer>().ToSingleton();
			binder.Bind<ConcedeValidator>().ToSingleton();
			binder.Bind<SelectRandomTargetService>().ToSingleton();

			binder.Bind<AdditionalTargetValidator>().ToSingleton();
			binder.Bind<EffectEntityValidator>().ToSingleton();
			binder.Bind<EffectSourceValiator>().ToSingleton();
			binder.Bind<EffectTargetValidator>().ToSingleton();
			binder.Bind<EffectByTargetSorter>().ToSingleton();
			binder.Bind<EffectEntityByIdSorter>().ToSingleton();
			binder.Bind<LocationSorter>().ToSingleton();
			binder.Bind<OrderedCardPoolUtils>().ToSingleton();

			binder.Bind<AttackValueProvider>().ToSingleton();
			binder.Bind<BlockRecorder>().ToSingleton();
			binder.Bind<BuffRecalculator>().ToSingleton();
			binder.Bind<CardFromSubsetFinder>().ToSingleton();
			binder.Bind<ForcedSuperblockFinder>().ToSingleton();
			binder.Bind<HeroBlockMeterModifier>().ToSingleton();
			binder.Bind<LossProccessor>().ToSingleton();
			binder.Bind<TargetableFighterChecker>().ToSingleton();
			binder.Bind<FighterDamageEffectCreator>().ToSingleton();
			binder.Bind<PooledCardRetriever>().ToSingleton();

			binder.Bind<EntityUtils>().ToSingleton();
			binder.Bind<CardTypeUtils>().ToSingleton();
			binder.Bind<EffectEntityUtils>().ToSingleton();
			binder.Bind<GameStateUtils>().ToSingleton();
			binder.Bind<ValidatorFactory>().ToSingleton();
			binder.Bind<PlayableLocationEntityFinder>().ToSingleton();
			binder.Bind<PlayerEntityFinder>().ToSingleton();
			binder.Bind<TurnCountGetter>().ToSingleton();
			binder.Bind<StateCheckEffectAdder>().ToSingleton();
			binder.Bind<StatCalculator>().ToSingleton();
			binder.Bind<CardEntityFactory>().ToSingleton();
			binder.Bind<DeckFactory>().ToSingleton();
			binder.Bind<DefaultOwnerAssigner>().ToSingleton();
			binder.Bind<CardResetter>().ToSingleton();
			binder.Bind<EntityDestroyer>().ToSingleton();
			binder.Bind<GrantableAbilityRemover>().ToSingleton();
			binder.Bind<HandModifier>().ToSingleton();
			binder.Bind<DeckModifier>().ToSingleton();
			binder.Bind<SuperpowerPoolModifier>().ToSingleton();
			binder.Bind<DiscardPileModifier>().ToSingleton();
			binder.Bind<LaneModifier>().ToSingleton();
			binder.Bind<OneTimeEffectZoneModifier>().ToSingleton();
			binder.Bind<DrawSuperpowerHelper>().ToSingleton();
			binder.Bind<HeroBlockValidator>().ToSingleton();
			binder.Bind<SunCountIncrementor>().ToSingleton();
			binder.Bind<SunCountCalculator>().ToSingleton();
			binder.Bind<SunCountBuffRemover>().ToSingleton();

			binder.Bind<EntityQueryContext>().To<EntityQueryContext>();
			binder.Bind<TriggerValidator>().ToSingleton();
			binder.Bind<TargetEntityFinder>().ToSingleton();
			binder.Bind<TriggeredEffectTargetScoper>().ToSingleton();
			binder.Bind<TriggeredEffectTargetChooser>().ToSingleton();
			binder.Bind<EffectCreator>().ToSingleton();
			binder.Bind<TriggeredEffectGrouper>().ToSingleton();
		}

		private static void BindAi(IInjectionBinder binder)
		{
			binder.Bind<AiStrategyDecider>().To<ManuallyConfiguredAiStrategyDecider>().ToSingleton();
			binder.Bind<HighestCostAiMainPhaseStrategy>().ToSingleton();
			binder.Bind<EndTurnAiMainPhaseStrategy>().ToSingleton();
			binder.Bind<SelectRandomTargetAiSelectTargetStrategy>().ToSingleton();
			binder.Bind<KeepCardAiSuperblockPhasePhaseStrategy>().ToSingleton();
			binder.Bind<PlayCardAiSuperblockPhaseStrategy>().ToSingleton();
		}

		/// <summary>
		/// Systems that handle the same effect run in the order they are registered here. The
		/// systems that see every effect come first (checks) or last (triggered abilities and
		/// messages, which answer an effect once it is handled).
		/// </summary>
		private static void BindSystems(IInjectionBinder binder)
		{
			binder.Bind<TurnEffectsFactory>().ToSingleton();
			EffectRouter router = binder.GetInstance<EffectRouter>();

			Register<EffectValidationSystem>(binder, router);
			Register<EffectEntityTriggeredSystem>(binder, router);

			// Game start: decks are set, the opening hands drawn, then the mulligan phase and
			// the first turn queue.
			Register<MoveCardToTopOfDeckSystem>(binder, router);
			Register<ShuffleDecksAtStartOfGameSystem>(binder, router);
			Register<ShuffleSuperpowerPoolsAtStartOfGameSystem>(binder, router);
			Register<DrawHandSystem>(binder, router);
			Register<MulliganPhaseSystem>(binder, router);
			Register<PrepopulateCardPoolSystem>(binder, router);
			Register<ShuffleCardPoolSystem>(binder, router);
			Register<StartMulliganTimerSystem>(binder, router);
			Register<MulliganSystem>(binder, router);
			Register<EndMulliganSystem>(binder, router);
			Register<EndMulliganTimerSystem>(binder, router);
			Register<RemoveExtraCardsInDeckSystem>(binder, router);
			Register<ReturnCardToPlayersDeckSystem>(binder, router);

			// Turns: the count and the sun move on before the next turn is queued.
			Register<TurnCountSystem>(binder, router);
			Register<SunCountSystem>(binder, router);
			Register<TurnSystem>(binder, router);
			Register<TurnDrawSystem>(binder, router);
			Register<StateCheckSystem>(binder, router);

			// Drawing.
			Register<DieOnDrawSystem>(binder, router);
			Register<DrawCardSystem>(binder, router);
			Register<DrawCardFromSubsetSystem>(binder, router);
			Register<HeraldSystem>(binder, router);

			// Playing cards: the cost is paid before the card goes where it is played.
			Register<PaySunCostSystem>(binder, router);
			Register<NextFighterAbilityRemovalSystem>(binder, router);
			Register<PlayOneTimeEffectSystem>(binder, router);
			Register<PlayEnvironmentToLaneSystem>(binder, router);
			Register<PlayFighterToLaneSystem>(binder, router);
			Register<PlaySuperblockCardSystem>(binder, router);
			Register<KeepSuperblockCardSystem>(binder, router);
			Register<RevealPhaseSystem>(binder, router);
			Register<RevealSystem>(binder, router);

			// Combat and damage: damage is blocked or marked as lethal before it is dealt, and a
			// hero's loss is checked after it.
			Register<CombatSystem>(binder, router);
			Register<ResetLaneCombatHistorySystem>(binder, router);
			Register<AttackInLaneSystem>(binder, router);
			Register<ExtraAttackRecorderSystem>(binder, router);
			Register<NoExtraAttackSystem>(binder, router);
			Register<FrenzySystem>(binder, router);
			Register<SlowSystem>(binder, router);
			Register<SetStatSystem>(binder, router);
			Register<RedirectAbilityStartSystem>(binder, router);
			Register<RedirectedDamageEffectSystem>(binder, router);
			Register<HeroBlockingSystem>(binder, router);
			Register<HeroWillDieSystem>(binder, router);
			Register<DamageSystem>(binder, router);
			Register<CheckDeathSystem>(binder, router);
			Register<ReturnToHandFromPlaySystem>(binder, router);
			Register<MoveToDiscardPileSystem>(binder, router);

			// End of the game.
			Register<LoseByHealthSystem>(binder, router);
			Register<LoseByDeckSystem>(binder, router);

			// Triggered abilities: each kind of event wakes the effect entities holding its trigger.
			RegisterTriggered<PlayCardEffect>(typeof(PlayTrigger), binder, router);
			RegisterTriggered<DamageEffect>(typeof(DamageTrigger), binder, router);
			RegisterTriggered<HealEffect>(typeof(HealTrigger), binder, router);
			RegisterTriggered<BuffEffect>(typeof(BuffTrigger), binder, router);
			RegisterTriggered<DestroyCardEffect>(typeof(DestroyCardTrigger), binder, router);
			RegisterTriggered<DiscardFromPlayEffect>(typeof(DiscardFromPlayTrigger), binder, router);
			RegisterTriggered<DrawCardEffect>(typeof(DrawCardTrigger), binder, router);
			RegisterTriggered<DrawCardFromSubsetEffect>(typeof(DrawCardFromSubsetTrigger), binder, router);
			RegisterTriggered<ExtraAttackEffect>(typeof(ExtraAttackTrigger), binder, router);
			RegisterTriggered<MoveCardToLanesEffect>(typeof(MoveTrigger), binder, router);
			RegisterTriggered<SlowEffect>(typeof(SlowedTrigger), binder, router);
			RegisterTriggered<RevealEffect>(typeof(RevealTrigger), binder, router);
			RegisterTriggered<RevealPhaseEndEffect>(typeof(RevealPhaseEndTrigger), binder, router);
			RegisterTriggered<CombatPhaseStartEffect>(typeof(CombatStartTrigger), binder, router);
			RegisterTriggered<CombatPhaseEndEffect>(typeof(CombatEndTrigger), binder, router);
			RegisterTriggered<LaneCombatStartEffect>(typeof(LaneCombatStartTrigger), binder, router);
			RegisterTriggered<LaneCombatEndEffect>(typeof(LaneCombatEndTrigger), binder, router);
			RegisterTriggered<SurprisePhaseStartEffect>(typeof(SurprisePhaseStartTrigger), binder, router);
			RegisterTriggered<TurnStartEffect>(typeof(TurnStartTrigger), binder, router);

			Register<TriggeredEffectQueuingSystem>(binder, router);
			Register<MessageSystem>(binder, router);
		}

		/// <summary>
		/// The system for effect T finds the effect entities that hold the given trigger.
		/// </summary>
		public static void RegisterTriggered<T>(Type triggerType, IInjectionBinder binder, EffectRouter router) where T : Effect
		{
			binder.Bind<TriggeredEffectSystem<T>>().ToSingleton();
			var system = binder.GetInstance<TriggeredEffectSystem<T>>();
			system.Finder = new EffectEntityFinder(triggerType, binder.GetInstance<EntityModel>(),
				binder.GetInstance<InstanceManager>(), binder.GetInstance<TriggerValidator>());
			system.RegisterEffectHandlers(router);
		}

		private static void Register<T>(IInjectionBinder binder, EffectRouter router) where T : EffectSystem
		{
			binder.Bind<T>().ToSingleton();
			binder.GetInstance<T>().RegisterEffectHandlers(router);
		}
	}
}
