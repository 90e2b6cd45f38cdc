using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Includes entities that are the game's "fighters", which are units and commanders.
/// </summary>
public sealed class FighterQuery : Query
{

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        return entity.HasComponent<Health>();
    }
}
}
