/*
 * Compares the card's sun cost, as the pay system computes it, with the sun the player can still
 * spend. When the play is refused it adds a single failure code.
 */
using BravoNor.Core.Systems;
using BravoNor.Core.Systems.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// The player must have the sun the card costs left this turn.
    /// </summary>
    public class SunCostValidator : Validator
    {
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public SunCountCalculator SunCountCalculator { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            Entity card = EntityModel.GetEntityById(play.CardId);
            // The sun counter is looked up on the player entity itself; a missing card or counter
            // fails as MissingSunCost rather than throwing.
            var sunCounter = EntityModel.GetComponentByEntityId<SunCounter>(play.PlayerId);
            if (card == null || sunCounter == null)
            {
                errors.Add(ServiceFailure.MissingSunCost);
                return false;
            }
            // Equal cost and sun pass: a card costing 3 is accepted with 3 available, and with 2
            // it fails as InsufficientSun.
            if (PaySunCostSystem.GetSunCost(card) > SunCountCalculator.GetAvailableSun(sunCounter))
            {
                errors.Add(ServiceFailure.InsufficientSun);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The validator holds no state, so nothing is reset when it is returned to the pool.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
