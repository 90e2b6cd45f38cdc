/*
 * Matches every player entity, and otherwise any entity placed in at least one lane that carries
 * no FaceDown component.
 */
using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

public sealed class IsTargetableInFieldOfPlayQuery : Query
{

    /// <summary>
    /// Players, and face-up entities standing in a lane.
    /// </summary>
    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        if (entity.HasComponent<Player>())
        {
            return true;
        }
        var laneElement = entity.GetComponent<LaneElement>();
        // An entity with a LaneElement but an empty lane list counts as off the field.
        return laneElement != null && laneElement.LaneIds.Count > 0 && !entity.HasComponent<FaceDown>();
    }
}
}
