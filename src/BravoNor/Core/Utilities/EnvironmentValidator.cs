/*
 * Validates plays of environment cards; plays of any other card pass at once. An environment play
 * needs at least one target, and every target must be a lane whose type is OneTimeEffectArea.
 * Checking stops at the first bad target, which adds one InvalidTargetType failure to the caller's
 * error list and returns false.
 */
using System.Collections.Generic;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    public class EnvironmentValidator : Validator, Poolable
    {
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }

        [Inject]
        public EntityUtils EntityUtils { private get; set; }
        
        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            if (!CardTypeUtils.IsEnvironment(play.CardId))
                return true;

            return HasValidTargets(play, errors);
        }

        private bool HasValidTargets(Play play, ICollection<ServiceFailure> errors)
        {
            // An environment play with no targets fails with HasNoTarget.
            if (!play.HasTargets())
            {
                errors.Add(ServiceFailure.HasNoTarget);
                return false;
            }
            return CheckAllTargetsValid(play, errors);
        }

        private bool CheckAllTargetsValid(Play play, ICollection<ServiceFailure> errors)
        {
            foreach (var target in play.Targets)
            {
                // The early return means later targets are never checked, so at most one failure
                // is added per call.
                if (!IsValidTarget(target, errors))
                    return false;
            }
            return true;
        }

        private bool IsValidTarget(int targetId, ICollection<ServiceFailure> errors)
        {
            if (!EntityUtils.IsLane(targetId))
            {
                errors.Add(ServiceFailure.InvalidTargetType);
                return false;
            }
            // A lane of any other type gets the same error code as a non-lane, so the error list
            // cannot tell the two cases apart.
            if (LaneType.OneTimeEffectArea != EntityUtils.GetLaneType(targetId))
            {
                errors.Add(ServiceFailure.InvalidTargetType);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Nothing to reset before pooling: the validator keeps no per-call state, only injected
        /// helpers.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
