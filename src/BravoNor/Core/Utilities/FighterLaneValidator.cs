/*
 * Checks a fighter's lane target in a fixed order: card type, then target shape, then water
 * terrain, then room in the lane. It adds a failure reason at the first check that fails and stops
 * there.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;

namespace BravoNor.Core.Utilities
{
    /// <summary>
    /// A fighter goes to exactly one lane that has room for it; a water lane takes only aquatic
    /// fighters. Other cards pass.
    /// </summary>
    public class FighterLaneValidator : Validator
    {
        [Inject]
        public CardTypeUtils CardTypeUtils { private get; set; }
        [Inject]
        public EntityUtils EntityUtils { private get; set; }
        [Inject]
        public EntityModel EntityModel { private get; set; }
        [Inject]
        public InstanceManager Instances { private get; set; }

        public bool Validate(Play play, PoolableList<ServiceFailure> errors)
        {
            if (!CardTypeUtils.IsFighterCard(play.CardId))
            {
                return true;
            }
            // A play with zero targets or several targets fails the same way as one aimed at an
            // entity that is not a lane.
            if (play.Targets.Count != 1 || !EntityUtils.IsLane(play.Targets[0]))
            {
                errors.Add(ServiceFailure.IsNotALane);
                return false;
            }
            if (EntityUtils.GetLaneType(play.Targets[0]) == LaneType.Water
                && !EntityUtils.HasGrantableAbility<Aquatic>(EntityModel.GetEntityById(play.CardId)))
            {
                errors.Add(ServiceFailure.IsNotAquatic);
                return false;
            }
            // The room check borrows a pooled OpenLaneValidator and returns it at once. On
            // failure, any reasons it added come before InvalidLane.
            var openLane = Instances.Acquire<OpenLaneValidator>();
            bool open = openLane.Validate(play, errors);
            Instances.Return(openLane);
            if (!open)
            {
                errors.Add(ServiceFailure.InvalidLane);
            }
            return open;
        }

        /// <summary>
        /// This validator holds no pooled validators of its own, so there is nothing to hand back.
        /// </summary>
        public void HandleReturnToPool(InstanceManager instanceManager)
        {
        }
    }
}
