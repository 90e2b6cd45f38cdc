namespace BravoNor.Engine.Queries
{

/// <summary>
/// Requests the entity that cast the current effect.
/// </summary>
public sealed class SourceQuery : Query
{

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        return entity.Id == context.SourceId;
    }
}
}
