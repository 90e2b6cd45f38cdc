/*
 * Clears next-fighter-duration counters from the granted abilities on player entities, then asks
 * the remover whether each ability can go. It runs when a fighter card is played and at the end of
 * every player phase, scanning each time all entities that have a Player component.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Effects;
using BravoNor.Engine.Queries;

namespace BravoNor.Core.Systems {
    public class NextFighterAbilityRemovalSystem : EffectSystem {
        [Inject]
        public InstanceManager Instances { private get; set; }
        [Inject]
        public EntityFinder EntityFinder { private get; set; }
        [Inject]
        public GrantableAbilityRemover GrantableAbilityRemover { private get; set; }
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        private readonly EntityQuery PotentialTargetsQuery = new HasComponentQuery(typeof(Player));

        public void RegisterEffectHandlers(EffectRouter router) {
            //Fighter placements now occur within an effect.
            router.RegisterForEffect<PlayCardEffect>(ProcessPlayCardEffect);
            router.RegisterForEffect<PlayerPhaseEndEffect>(ProcessPlayerPhaseEndEffect);
        }

        private void ProcessPlayCardEffect(PlayCardEffect effect) {
            if (CardTypeUtils.IsFighterCard(effect.TargetId))
            {
                AttemptEffectRemoval();
            }
        }

        /// <summary>
        /// The phase-end handler takes the base Effect type and ignores its contents; every phase
        /// end triggers a full sweep.
        /// </summary>
        private void ProcessPlayerPhaseEndEffect(Effect effect) {
            AttemptEffectRemoval();
        }

        private void AttemptEffectRemoval() {
            var targets = EntityFinder.FindEntities(PotentialTargetsQuery);

            foreach (var target in targets)
            {
                RemoveExpiredAbilities(target);
            }
        }

        private void RemoveExpiredAbilities(Entity entity) {
            var abilities = entity.GetComponents<GrantableAbility>();

            foreach (GrantableAbility ability in abilities)
            {
                // Inactive abilities keep their counters and are not offered to the remover.
                if (ability.IsActive())
                {
                    ability.RemoveAllCountersForDuration(EffectDuration.NextFighter);
                    GrantableAbilityRemover.TryRemoveAbility(entity, ability);
                }
            }

            // The component list from GetComponents is handed back to the instance manager once
            // the loop is done, so it is not kept beyond this call.
            Instances.Return(abilities);
        }
    }
}
