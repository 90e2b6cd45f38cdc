using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

/// <summary>
/// Stored as an int ordinal, so reordering CardSubtype members changes what saved queries mean.
/// </summary>
public sealed class SubtypeQuery : Query
{
    /// <summary>
    /// Ordinal value of the <see cref="CardSubtype"/> enum. Used for fast ser/de.
    /// </summary>
    public int Subtype { get; set; }

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var subtypes = entity.GetComponent<Subtypes>();
        return subtypes != null && subtypes.SubtypeList.Contains(Subtype);
    }
}
}
