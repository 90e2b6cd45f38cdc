/*
 * A pooled, deep-copyable test of whether an entity matches, given a query context.
 */
namespace BravoNor.Engine
{
    public interface EntityQuery : Poolable, DeepCopyable
    {
        bool Matches(Entity entity, EntityQueryContext context);
    }
}
