/*
 * Registers the game's signal types with the injection binder as singletons, so every class that
 * injects one of them receives the same instance. A dispatch from one class then reaches listeners
 * added by any other. AddBindings must run on a binder before anything that injects these signals
 * is resolved. It only creates bindings and attaches no commands or listeners. The blocks below
 * group related signals by area.
 */
using BravoNor.CopernicusEvents;
using BravoNor.Utilities;
using UnityEngine;
using strange.extensions.injector.api;

namespace BravoNor.Game
{
	public static class GameSignalBinder
	{
		public static void AddBindings(IInjectionBinder binder)
		{
            // ToSingleton is what makes the instance shared. Without it, each injection point
            // would receive its own signal, and dispatches would not reach listeners attached
            // elsewhere.
            binder.Bind<GameStateUpdatedSignal>().ToSingleton();
            binder.Bind<DiscardFromDeckSignal>().ToSingleton();
            binder.Bind<StartCardDragSignal>().ToSingleton();
            binder.Bind<DiscardFromPlaySignal>().ToSingleton();
            binder.Bind<ReturnCardToCurrentLocationSignal>().ToSingleton();

            binder.Bind<EntityBecameValidAllyTargetSignal>().ToSingleton();
            binder.Bind<EntityBecameValidEnemyTargetSignal>().ToSingleton();
            binder.Bind<EntityBecameEffectSourceSignal>().ToSingleton();
            binder.Bind<DeactivateHighlightSignal>().ToSingleton();
            binder.Bind<EntityBecamePlayableSignal>().ToSingleton();
            binder.Bind<EntityBecameUnplayableSignal>().ToSingleton();
            binder.Bind<DeactivatePlayableHighlightSignal>().ToSingleton();

            binder.Bind<ActivateTargetToolTipHintSignal>().ToSingleton();
            binder.Bind<DeactivateTargetToolTipHintSignal>().ToSingleton();

            binder.Bind<BoardLoadedSignal>().ToSingleton();
            binder.Bind<ZombieMainPhaseStartSignal>().ToSingleton();
            binder.Bind<ZombieSurprisePhaseStartSignal>().ToSingleton();
            binder.Bind<ZombieSurprisePhaseWantsInputSignal>().ToSingleton();
            binder.Bind<PlantMainPhaseStartSignal>().ToSingleton();
            binder.Bind<PhaseResumeSignal>().ToSingleton();
            binder.Bind<CombatPhaseStartSignal>().ToSingleton();
            binder.Bind<PlaySuperblockPhaseStartSignal>().ToSingleton();
            binder.Bind<PlaySuperblockPhaseEndSignal>().ToSingleton();
            binder.Bind<ChooseTargetPhaseStartSignal>().ToSingleton();
            binder.Bind<ChooseTargetPhaseEndSignal>().ToSingleton();

            // GameInputStateHolder injects these three. It dispatches GameInputStateChangedSignal
            // and binds commands to the tap and drag signals, which only takes effect if the views
            // dispatch those same shared instances.
            binder.Bind<GameInputStateChangedSignal>().ToSingleton();
            binder.Bind<EntityTappedSignal>().ToSingleton();
            binder.Bind<EntityDraggedSignal>().ToSingleton();

            binder.Bind<MulliganCardSignal>().ToSingleton();
            binder.Bind<EndMulliganSignal>().ToSingleton();
            binder.Bind<DrawHandStartSignal>().ToSingleton();
            binder.Bind<DrawHandEndSignal>().ToSingleton();
            binder.Bind<MulliganPhaseStartSignal>().ToSingleton();

            binder.Bind<UpdatePlayerBehaviorSignal>().ToSingleton();
            binder.Bind<GameIntensifySignal>().ToSingleton();
            // GameUnintensifySignal is dispatched by GameOverEffectAnimation once the end-game
            // delay has elapsed.
            binder.Bind<GameUnintensifySignal>().ToSingleton();
            binder.Bind<MassiveDamageSignal>().ToSingleton();

            binder.Bind<MoveSuperblockCardIntoHandSignal>().ToSingleton();
            binder.Bind<PlaySuperblockCardSignal>().ToSingleton();
            binder.Bind<KeepSuperblockCardSignal>().ToSingleton();

            binder.Bind<ZombieEnteredYardSignal>().ToSingleton();
            binder.Bind<TriedToEndTurnSignal>().ToSingleton();

            binder.Bind<EnableSurprisePhaseSignal>().ToSingleton();

            binder.Bind<LaneBecamePlayableAllyLocationSignal>().ToSingleton();
            binder.Bind<LaneBecamePlayableOpponentLocationSignal>().ToSingleton();

            binder.Bind<StartUiIntroSignal>().ToSingleton();

            binder.Bind<ShowLaneCombatOverlaySignal>().ToSingleton();

            binder.Bind<FailedToPlayCardSignal>().ToSingleton();
            binder.Bind<ForceHideSignal>().ToSingleton();
            binder.Bind<HideWithHeroSignal>().ToSingleton();
            binder.Bind<RemoveSuperblockCardFromHandSignal>().ToSingleton();
            binder.Bind<RecordBlockForMetricsSignal>().ToSingleton();
            binder.Bind<EntityDraggedToPlaySuccessSignal>().ToSingleton();
            binder.Bind<ShowCardsInOpponentHandSignal>().ToSingleton();

            binder.Bind<GameEndedSignal>().ToSingleton();

            binder.Bind<ShowOpponentFinalBlowExplosionSignal>().ToSingleton();
            binder.Bind<ShowLocalFinalBlowExplosionSignal>().ToSingleton();

            binder.Bind<DuplicatePlayReceivedSignal>().ToSingleton();
            binder.Bind<ShowEffectTagSignal>().ToSingleton();
		}
	}
}
