using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Takes cards out of the lanes they stand in, from both the lanes' fighter lists and the
    /// card's LaneElement.
    /// </summary>
    public class LaneModifier
    {
        [Inject]
        public EntityModel Model { private get; set; }

        /// <summary>
        /// Does nothing for a card that is in no lane.
        /// </summary>
        public virtual void RemoveCardFromLane(int cardId)
        {
            var element = Model.GetComponentByEntityId<LaneElement>(cardId);
            if (element == null)
            {
                return;
            }
            foreach (var laneId in element.LaneIds)
            {
                var lane = Model.GetComponentByEntityId<Lane>(laneId);
                foreach (var fighters in lane.PlayerToFighterMap.Values)
                {
                    fighters.Remove(cardId);
                }
            }
            Model.GetEntityById(cardId).RemoveComponent<LaneElement>();
        }
    }
}
