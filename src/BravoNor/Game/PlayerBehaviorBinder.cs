/*
 * Binds one faction's PlayerBehavior in the injection binder, either to a local behaviour or to an
 * AI behaviour bound to a specific player id. Any strategy other than Disabled selects the AI
 * path. OnlyEndsTurns also replaces the defaults on the AiStrategyDecider instance the binder
 * returns. All other enabled strategies leave the decider's defaults as they are.
 */
using BravoNor.Core.AI;
using BravoNor.Engine;
using strange.extensions.injector.api;
using strange.framework.api;

namespace BravoNor.Game {
    /// <summary>
    /// Binds the player behaviour for one faction in the injection binder. The binding is named
    /// Plants for the Plants faction and Zombies for every other faction.
    /// </summary>
    public class PlayerBehaviorBinder {
        private readonly IInjectionBinder Binder;

        public PlayerBehaviorBinder( IInjectionBinder binder) {
            Binder = binder;
        }

        public void SetPlayerBehavior( FactionType faction, PvpAIStrategy aiStrategyEnum, int playerId ) {
            PlayerBehaviorKeys playerBehaviorKey = faction == FactionType.Plants ? PlayerBehaviorKeys.Plants : PlayerBehaviorKeys.Zombies;
            // The named binding is created first. Each branch then finishes it, with ToValue for
            // the AI or To<LocalPlayerBehavior> for the local player.
            IInjectionBinding injectionBinding = Binder.Bind<PlayerBehavior>().ToName(playerBehaviorKey);
            if ( IsLocalAiEnabled( aiStrategyEnum ) ) {
                BindAiBehaviorToPlayer(playerId, injectionBinding);
                // The override runs after the binding. It changes the decider instance obtained
                // from the binder and is not tied to this playerId.
                OverrideAiStrategiesUsing(aiStrategyEnum);
            }
            else {
                injectionBinding.To<LocalPlayerBehavior>();
            }
        }

        private static bool IsLocalAiEnabled( PvpAIStrategy aiStrategyEnum ) {
            // Only Disabled counts as no AI. For example, OnlyEndsTurns enables the AI and also
            // triggers the override.
            return aiStrategyEnum != PvpAIStrategy.Disabled;
        }

        private void OverrideAiStrategiesUsing( PvpAIStrategy aiStrategyEnum ) {
            if ( aiStrategyEnum == PvpAIStrategy.OnlyEndsTurns ) {
                OverrideAiStrategiesToOnlyEndTurns();
            }
        }

        private static void BindAiBehaviorToPlayer( int playerId, IInjectionBinding binding ) {
            // A single AiPlayerBehavior is built for the given player id and bound as a value, so
            // this binding always resolves to that instance.
            AiPlayerBehavior aiPlayerBehavior = new AiPlayerBehavior( playerId );
            binding.ToValue( aiPlayerBehavior );
        }

        private void OverrideAiStrategiesToOnlyEndTurns() {
            // The cast throws InvalidCastException if the binder resolves AiStrategyDecider to any
            // type other than ManuallyConfiguredAiStrategyDecider.
            ManuallyConfiguredAiStrategyDecider manuallyConfiguredDecider = (ManuallyConfiguredAiStrategyDecider)Binder.GetInstance<AiStrategyDecider>();
            manuallyConfiguredDecider.SetDefaultMainPhaseStrategy( Binder.GetInstance<EndTurnAiMainPhaseStrategy>() );
            manuallyConfiguredDecider.SetDefaultSelectTargetStrategy( Binder.GetInstance<SelectRandomTargetAiSelectTargetStrategy>() );
            // The end-turn main-phase strategy also serves as the surprise-phase default, so the
            // AI ends that phase too.
            manuallyConfiguredDecider.SetDefaultSurprisePhaseStrategy( Binder.GetInstance<EndTurnAiMainPhaseStrategy>() );
            manuallyConfiguredDecider.SetDefaultPlaySuperblockPhaseStrategy( Binder.GetInstance<KeepCardAiSuperblockPhasePhaseStrategy>() );
        }
    }
}
