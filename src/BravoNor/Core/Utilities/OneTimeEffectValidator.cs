/*
 * Checks the targets of a play, but only for burst cards; every other card passes at once. If the
 * card has an on-play triggered, targeted effect entity, each selected target must be one of that
 * effect's valid targets. Otherwise the play passes if at least one of the card's effect entities
 * has a valid target. A failed check adds one reason to errors and returns false. Each
 * valid-target collection fetched from EffectEntityUtils is handed back to the InstanceManager
 * after it has been read.
 */
namespace BravoNor.Core.Utilities
{
    using System.Collections.Generic;
    using Engine;
    using Engine.Components;
    using Engine.Dtos;

    public class OneTimeEffectValidator : Validator, Poolable
    {
        [Inject]
        public EffectEntityUtils EffectEntityUtils
        {
            private get;
            set;
        }

        [Inject]
        public CardTypeUtils CardTypeUtils
        {
            private get;
            set;
        }

        [Inject]
        public InstanceManager Instances
        {
            private get;
            set;
        }

        [Inject]
        public EntityModel EntityModel
        {
            private get;
            set;
        }

        public bool Validate(
            Play play,
            PoolableList<ServiceFailure> errors)
        {
            // Only burst cards are checked here, so any other card is accepted without adding to
            // errors.
            if (!this.CardTypeUtils.IsBurstCard(play.CardId))
            {
                return true;
            }

            var effectEntity = this.EffectEntityUtils.GetFirstOnPlayTriggeredAndTargetedEffectEntity(play.CardId);

            if (effectEntity == null)
            {
                // With no targeted on-play effect, the play's own targets are not compared against
                // anything; it is enough that some effect entity of the card could target
                // something.
                return this.HasAnyTargets(play.CardId, errors);
            }

            var validTargets = this.EffectEntityUtils.GetValidTargetsForEffectEntity(effectEntity.Id);
            var isTargetingValid = this.IsTargetingValid(
                validTargets,
                play.Targets,
                errors);
            // The collection is handed back only after IsTargetingValid has finished reading it.
            this.Instances.Return(validTargets);

            return isTargetingValid;
        }

        private bool HasAnyTargets(int cardId, ICollection<ServiceFailure> errors)
        {
            var card = this.EntityModel.GetEntityById(cardId);
            var effectEntities = card.GetComponent<EffectEntities>();
            // A card with no EffectEntities component has nothing that could target, so the play
            // fails with NoTargetsValid.
            if (effectEntities == null)
            {
                errors.Add(ServiceFailure.NoTargetsValid);
                return false;
            }

            foreach (var effectEntityId in effectEntities.EntityIds)
            {
                var validTargets = this.EffectEntityUtils.GetValidTargetsForEffectEntity(effectEntityId);
                if (validTargets.Count > 0)
                {
                    // The pooled collection is handed back on this early exit and also at the end
                    // of each pass of the loop.
                    this.Instances.Return(validTargets);
                    return true;
                }

                this.Instances.Return(validTargets);
            }

            errors.Add(ServiceFailure.NoValidEntitiesForTargeting);
            return false;
        }

        private bool IsTargetingValid(
            ICollection<int> validTargets, 
            IEnumerable<int> selectedTargets, 
            ICollection<ServiceFailure> errors)
        {
            if (validTargets.Count == 0)
            {
                errors.Add(ServiceFailure.NoValidEntitiesForTargeting);
                return false;
            }

            // The flag only records whether selectedTargets had any element. For example, valid
            // {5} with selected {} gives NoValidEntitiesForTargeting, valid {5} with selected {5,
            // 9} gives InvalidTarget, and valid {5} with selected {5} passes.
            var hasPlayedTargetMatchCount = false;

            foreach (var playTarget in selectedTargets)
            {
                hasPlayedTargetMatchCount = true;
                // The loop stops at the first selected target that is not among the valid ones, so
                // at most one InvalidTarget is added.
                if (!validTargets.Contains(playTarget))
                {
                    errors.Add(ServiceFailure.InvalidTarget);
                    return false;
                }
            }

            if (!hasPlayedTargetMatchCount)
            {
                errors.Add(ServiceFailure.NoValidEntitiesForTargeting);
            }

            return hasPlayedTargetMatchCount;
        }

        /// <summary>
        /// Nothing to reset, because the validator keeps no state between calls apart from its
        /// injected services.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
