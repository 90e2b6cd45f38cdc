using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks one entity out of a query context (such as the effect entity or its source).
    /// </summary>
    public interface ContextEntityProvider
    {
        Entity GetEntity(EntityQueryContext context);
    }
}
