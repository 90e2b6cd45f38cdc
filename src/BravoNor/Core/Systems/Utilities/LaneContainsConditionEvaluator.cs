/*
 * Base for conditions that ask whether a lane holds a matching fighter. A subclass picks the
 * entity whose lane is used. The first lane in that entity's LaneElement is scanned across every
 * active player's fighters, and the condition's query decides a match. Any missing link in that
 * chain yields false.
 */
using BravoNor.Engine;
using BravoNor.Engine.Components;

namespace BravoNor.Core.Systems.Utilities
{
    public abstract class LaneContainsConditionEvaluator : ConditionEvaluator
    {
        protected virtual Entity GetLaneOwnerEntity(EntityQueryContext context)
        {
            return context.Model.GetEntityById(context.SelfId);
        }

        public bool Evaluate(Condition condition, Entity effectEntity, EntityQueryContext context)
        {
            Entity laneOwner = GetLaneOwnerEntity(context);
            if (laneOwner == null)
            {
                return false;
            }

            LaneElement laneElement = laneOwner.GetComponent<LaneElement>();
            if (laneElement == null || laneElement.LaneIds.Count == 0)
            {
                return false;
            }

            // Only the first lane counts; an entity listed in several lanes is judged by
            // LaneIds[0] alone.
            Entity laneEntity = context.Model.GetEntityById(laneElement.LaneIds[0]);
            if (laneEntity == null)
            {
                return false;
            }

            Lane lane = laneEntity.GetComponent<Lane>();
            if (lane == null)
            {
                return false;
            }

            // The condition must be an EntityFilter, or this cast throws.
            var filter = (EntityFilter)condition;
            foreach (int playerId in lane.GetActivePlayers())
            {
                foreach (int fighterId in lane.GetFightersForPlayer(playerId))
                {
                    Entity fighter = context.Model.GetEntityById(fighterId);
                    // Returns on the first match, so players and fighters after it are not
                    // checked.
                    if (filter.Query.Matches(fighter, context))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
