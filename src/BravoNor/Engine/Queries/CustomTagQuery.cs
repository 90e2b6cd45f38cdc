/*
 * Matches entities whose Tags component holds the configured tag string.
 */
using BravoNor.Engine.Components;
namespace BravoNor.Engine.Queries
{

public sealed class CustomTagQuery : Query
{
    public string Tag { get; set; }

    public override bool Matches(Entity entity, EntityQueryContext context)
    {
        var tags = entity.GetComponent<Tags>();
        // A null Tag or an entity without Tags never matches, so HasTag only ever sees a set tag.
        return Tag != null && tags != null && tags.HasTag(Tag);
    }
}
}
