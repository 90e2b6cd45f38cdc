/*
 * Checks whether a card could be placed at a given lane position without playing it. The placement
 * is copied into a pooled Play DTO with the lane as its only target and run through a lane
 * validator from the factory. The DTO, the failure list and the validator all go back to the
 * instance pool before the yes/no answer is returned.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;
using BravoNor.Engine.Dtos;
using BravoNor.Core.Utilities;

namespace BravoNor.Core.Systems.Utilities
{
    public class CreateCardValidator
    {
        [Inject]
        public InstanceManager Instances { private get; set; }

        [Inject]
        public ValidatorFactory ValidatorFactory { private get; set; }

        public bool CanPlayCard(LanePlacementData placement)
        {
            Play playDto = Instances.Acquire<Play>(true);
            playDto.CardId = placement.CardId;
            playDto.OrderInTargetLocation = placement.OrderInLane;
            playDto.PlayerId = placement.PlayerId;
            playDto.Targets.Add(placement.LaneId);

            // The failure reasons are collected but thrown away; callers get only the boolean.
            var failures = Instances.Acquire<PoolableList<ServiceFailure>>(true);
            Validator validator = ValidatorFactory.CreateLaneValidator();

            bool canPlay = validator.Validate(playDto, failures);

            // All three pooled objects are returned after Validate has finished with them.
            Instances.Return(playDto);
            Instances.Return(failures);
            Instances.Return(validator);

            return canPlay;
        }
    }
}
