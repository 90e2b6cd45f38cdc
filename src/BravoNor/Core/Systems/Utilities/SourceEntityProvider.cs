using BravoNor.Engine;

namespace BravoNor.Core.Systems.Utilities
{
    /// <summary>
    /// Picks the source entity of the query context.
    /// </summary>
    public class SourceEntityProvider : ContextEntityProvider
    {
        public Entity GetEntity(EntityQueryContext context)
        {
            return context.GetSourceEntity();
        }
    }
}
